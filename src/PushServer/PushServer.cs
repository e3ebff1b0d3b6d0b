namespace PushServer
{
    /// <summary>
    /// The product's push (ADMS) server; a device driver only receives it and keeps it.
    /// </summary>
    public class PushServer
    {
    }
}
