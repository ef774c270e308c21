/*
 * Data holder for one catalog entry tied to a country by PAIS_ID, with a description, unit,
 * optional amount, notes, an integer type, a set of nullable flags and several free-text string
 * fields.
 */
using Newtonsoft.Json;

namespace GenericApp.Models
{
    public class CatViaticosModel
    {
        public int CAT_VIATICO_ID { get; set; }
        public int PAIS_ID { get; set; }
        public string DESCRIPCION { get; set; }
        public string UNIDAD { get; set; }
        /// <summary>
        /// Nullable, so an entry without an amount stays null rather than reading as zero.
        /// </summary>
        public decimal? MONTO { get; set; }
        public string NOTAS { get; set; }
        public int TIPO { get; set; }
        public string PAIS_DESCRIPCION { get; set; }
        public string USER_CODE { get; set; }
        public bool? SEL { get; set; }
        /// <summary>
        /// These flags are bool?, so null is a third state, apart from true and false.
        /// </summary>
        public bool? ES_HOSPEDAJE { get; set; }
        public bool? ES_AVION { get; set; }
        public bool? ES_RENTA_AUTO { get; set; }
        public bool? ES_MISCELANEO { get; set; }
        public string HASHTAG_RECEPCION_FACTURA { get; set; }
        public string NOTIFICAR_AVION_TERCEROS_JALRAREL { get; set; }
        public string NOTIFICAR_AVION_TERCEROS_CROWN { get; set; }
        public string NOTIFICAR_RENTA_AUTO_TERCEROS_JALRAREL { get; set; }
        public string NOTIFICAR_RENTA_AUTO_TERCEROS_CROWN { get; set; }
        public string NOTIFICAR_PROVEEDORES { get; set; }

    }
}
