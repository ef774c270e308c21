/*
 * A sqlite-net row in the table SendData, with Id assigned on insert through AutoIncrement. Dates
 * and amounts are stored as text and files as Base64 strings. A null USER_CODE is rejected by the
 * NotNull constraint.
 */
using SQLite;

namespace GenericApp.Models
{
    [Table("SendData")]
    public class SendData
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [NotNull]
        public int SOLICITUD_ID { get; set; }

        [NotNull]
        public string USER_CODE { get; set; }
        public string FECHA_REGISTRO { get; set; }
        public string FECHA_GASTO { get; set; }
        public string MONTO_CAPTURADO { get; set; }
        public string NOTAS { get; set; }
        public string CONCEPTO { get; set; }
        public int CONCEPTO_ID { get; set; }
        public string VOBO_FINANZAS { get; set; }
        public int ORIGEN_DATOS { get; set; }
        public string TEXT1 { get; set; }
        public string TEXT2 { get; set; }
        public string TEXT3 { get; set; }
        public string BASE64FILE1 { get; set; }
        public string BASE64FILE2 { get; set; }
        public string BASE64FILE3 { get; set; }
        public int INTERNAL_STATUS { get; set; }
    }
}
