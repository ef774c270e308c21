/*
 * Wraps one asynchronous SQLite connection around a single SendData table used as a queue. Rows
 * with INTERNAL_STATUS 0 are pending. Marking a row published sets it to 1, which drops it from
 * both pending queries. Rows can be removed one at a time, by solicitud, or all at once. Each
 * method takes a shared static lock while starting its query and returns the task without awaiting
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using SQLite;
using GenericApp.Models;

namespace GenericApp {
    public class DBTables {

        readonly SQLiteAsyncConnection _database;

        public DBTables(string dbPath) {
            _database = new SQLiteAsyncConnection(dbPath);
            // Blocks until the table exists, so later queries never run against a missing table.
            _database.CreateTableAsync<SendData>().Wait();
        }

        public SQLiteAsyncConnection Connection {
            get {
                return _database;
            }
        }

        static object collisionLock = new object();

        public Task<List<SendData>> GetSendDataAsync(int solicitud_id, int estatus) {
            lock (collisionLock) {
                return _database.Table<SendData>().Where(x => x.INTERNAL_STATUS == 0 && x.SOLICITUD_ID == solicitud_id).ToListAsync();
            }

        }

        public Task<List<SendData>> ComprobacionesPorEnviar() {
            lock (collisionLock) {
                return _database.Table<SendData>().Where(x => x.INTERNAL_STATUS == 0 ).ToListAsync();
            }
        }

        public Task<int> SendDataSaveItemAsync(SendData item) {
            lock (collisionLock) {
                // An Id of -1 means the item is not stored yet, so it is inserted; any other Id
                // updates that row.
                if (item.Id == -1)
                    return _database.InsertAsync(item);
                else
                    return _database.UpdateAsync(item);
            }
        }

        public Task<int> SendDataDeleteItemAsync(SendData item) {
            lock (collisionLock) {
                return _database.DeleteAsync(item);
            }
        }

        public Task<int> SendDataLastId() {
            lock (collisionLock) {
                // last_insert_rowid is tracked per connection, so this returns the rowid of the
                // latest insert on this connection, or 0 if there was none.
                return _database.ExecuteScalarAsync<int>("SELECT last_insert_rowid();");
            }

        }

        public Task<int> SendDataDeleteItemAsync(int id) {
            lock (collisionLock) {
                return _database.ExecuteAsync("DELETE FROM SENDDATA WHERE ID = ?", id);
            }
        }
        //Borra toda la comprobacion detele solicitud
        public Task<int> SendDataDeleteSolicitudAsync(int solicitud_id) {
            lock (collisionLock) {
                return _database.ExecuteAsync("DELETE FROM SENDDATA WHERE SOLICITUD_ID = ?", solicitud_id);
            }
        }

        public Task<int> DeleteAllAsync() {
            lock (collisionLock) {
                return _database.ExecuteAsync("DELETE FROM SENDDATA");
            }
        }

        public Task<int> SendDataUpdatePublishedStatusAsync(int document_id) {
            lock (collisionLock) {
                // Example: a pending row with Id 5 is listed by ComprobacionesPorEnviar; after
                // this call with 5 it is not.
                return _database.ExecuteAsync("UPDATE SENDDATA SET INTERNAL_STATUS = 1 WHERE ID = ?", document_id);
            }
        }
    }
}
