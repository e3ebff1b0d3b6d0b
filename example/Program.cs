/*
 * Connects to one terminal over Ethernet and stops if that fails. It then writes user 7 with one
 * template and calls Punch for that user. Next it prints each user's finger count and first
 * template length, then today's log records, and disconnects.
 */
using System;
using System.Data;

namespace Example
{
    /// <summary>
    /// Stores a user on the stand-in iFace terminal, punches and reads users and log back through the connector.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The 26 arguments line up by position with DeviceConnection's constructor parameters,
            // such as port 4370 and machine number 1.
            var device = new ZKiFaceConnector.ZKiFaceConnector("1", "iFace", "Entrada", 0, "127.0.0.1", 4370, true, 1,
                true, true, false, null, string.Empty, false, false, false, false, 0, false, 0, 0, 0, false, false, 0, false);
            // Attached before ConnectEthernet, so any error the connection attempt raises reaches
            // the console.
            device.ErrorConnectingDevice += (sender, e) => Console.WriteLine("Erro: " + e.Error);
            if (!device.ConnectEthernet())
            {
                Console.WriteLine("Não foi possível ligar ao terminal.");
                return;
            }

            device.SetUserInfo(7, "Ana Silva", "1234", 0, true, "10025", null, null);
            device.SetEnrollData(7, 0, 0, "TVNTUzIxAAADQEUECAUHCc7QAAAbQWkBAAAAg0cdKkBB", 0);
            device._axCZKEM1.Punch("7", 1, 0, DateTime.Now, 0);

            foreach (DataRow user in device.GetAllUserInfo().Rows)
            {
                // A DBNull Fingers cell would make this cast throw InvalidCastException.
                DataTable fingers = (DataTable)user["Fingers"];
                Console.WriteLine("Utilizador {0}: {1}, cartão {2}, impressões digitais {3}, tamanho {4}",
                    user["EnrollNumber"], user["Name"], user["CardNumber"], fingers.Rows.Count,
                    fingers.Rows.Count > 0 ? fingers.Rows[0]["Length"] : 0);
            }
            foreach (DataRow record in device.GetGeneralLogData(false, DateTime.Today, DateTime.Now).Rows)
            {
                Console.WriteLine("Movimento: utilizador {0}, {1:yyyy-MM-dd HH:mm:ss}", record["EnrollNumber"],
                    record["RecordTime"]);
            }
            device.Disconnect();
        }
    }
}
