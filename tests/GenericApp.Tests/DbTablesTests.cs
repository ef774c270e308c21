/*
 * Checks the local receipt store in a database file that is new on each run. Four receipts are
 * saved, two for request 1 and one each for requests 2 and 3. All four start out pending. Marking
 * request 3's receipt published removes it from what GetSendDataAsync returns for request 3.
 * Deleting request 1 then leaves only request 2's receipt pending.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using GenericApp.Models;
using Xunit;

namespace GenericApp.Tests
{
    public class DbTablesTests
    {
        /// <summary>
        /// Amount and date are given as strings, because that is how SendData holds them.
        /// </summary>
        static SendData Receipt(int solicitudId) => new SendData
        {
            Id = -1,
            SOLICITUD_ID = solicitudId,
            USER_CODE = "empleado1",
            MONTO_CAPTURADO = "100",
            FECHA_GASTO = "2026-01-01"
        };

        [Fact]
        public async Task KeepsUnsentReceiptsPerRequestUntilSentOrPublished()
        {
            // A fresh file name in the temp folder means no rows from an earlier run can change
            // the counts.
            var db = new DBTables(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db3"));
            await db.SendDataSaveItemAsync(Receipt(1));
            await db.SendDataSaveItemAsync(Receipt(1));
            await db.SendDataSaveItemAsync(Receipt(2));
            var published = Receipt(3);
            await db.SendDataSaveItemAsync(published);

            Assert.Equal(4, (await db.ComprobacionesPorEnviar()).Count);
            Assert.Equal(2, (await db.GetSendDataAsync(1, 0)).Count);

            // published.Id is read after the save, so this step counts on the save having set it.
            await db.SendDataUpdatePublishedStatusAsync(published.Id);
            Assert.Empty(await db.GetSendDataAsync(3, 0));

            await db.SendDataDeleteSolicitudAsync(1);
            var pending = await db.ComprobacionesPorEnviar();
            // Assert.Single fails unless exactly one receipt remains, and it returns that receipt
            // so its request can be checked.
            Assert.Equal(2, Assert.Single(pending).SOLICITUD_ID);
        }
    }
}
