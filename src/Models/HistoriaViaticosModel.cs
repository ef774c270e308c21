/*
 * Data holder for one history row of a request: ids, status text, registration time, notes, a
 * nullable mail-sent flag and an emails string.
 */
using System;
using Newtonsoft.Json;

namespace GenericApp.Models
{
    public class HistoriaViaticosModel
    {
        public int SOLICITUD_ID { get; set; }

        public int HISTORIA_ID { get; set; }

        public string ESTATUS_SOLICITUD { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue, not null.
        /// </summary>
        public DateTime FECHA_REGISTRO { get; set; }

        public string NOTAS { get; set; }

        public bool? MAIL_ENVIADO { get; set; }

        public string EMAILS { get; set; }

    }
}
