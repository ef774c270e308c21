/*
 * Flat data holder for one request. It carries place and bank ids, status strings, dates kept both
 * as nullable DateTime and as strings, amounts, account fields and mail fields. It links to other
 * models through two nested lists, one of CatViaticosModel entries and one of
 * HistoriaViaticosModel rows. It also holds a CachedImage, a Forms view type, so an instance
 * carries display state as well as data.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using FFImageLoading.Forms;
namespace GenericApp.Models
{
    public class SolicitudModelTrash
    {
        public int SOLICITUD_ID { get; set; }
        public string USUARIO_ID { get; set; }
        public int? SINIESTRO_ID { get; set; }
        public int PAIS_ID { get; set; }
        public int ENTIDAD_ID { get; set; }
        public int MUNICIPIO_ID { get; set; }
        public int? CIUDAD_ID { get; set; }
        public string TIPO_SOLICITUD { get; set; }
        public string NUMERO_SOLICITUD { get; set; }
        public string ESTATUS_SOLICITUD { get; set; }
        public string ESTATUS_FACTURACION { get; set; }
        /// <summary>
        /// Nullable dates, so an unset date is null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? FECHA_SOLICITUD { get; set; }
        public string NUMERO_SINIESTRO { get; set; }
        public string NUMERO_POLIZA { get; set; }
        public DateTime? FECHA_INICIO { get; set; }
        public DateTime? FECHA_FIN { get; set; }
        public DateTime? FECHA_REGISTRO { get; set; }
        /// <summary>
        /// String forms kept next to the DateTime values; nothing here keeps the two in step.
        /// </summary>
        public string FECHA_INICIO_STR { get; set; }
        public string FECHA_FIN_STR { get; set; }
        public string NOTAS { get; set; }
        /// <summary>
        /// Non-nullable decimals, so an unset amount reads as 0.
        /// </summary>
        public decimal MONTO_TOTAL_SOLICITADO { get; set; }
        public string MONTO_SOLICITADO_STR { get; set; }
        public decimal SALDO_POR_COMPROBAR { get; set; }
        public int BANCO_ID { get; set; }
        public string AJUSTADOR { get; set; }
        public string ASEGURADO { get; set; }
        public string ASEGURADORA { get; set; }
        public decimal? TOTAL_DIAS { get; set; }
        public string CUENTA_BANCARIA { get; set; }
        public string CLABE_INTERBANCARIA { get; set; }
        public string CUENTA_DEBITO { get; set; }
        public decimal? OTROS_MONTO { get; set; }
        public string OTROS_NOTAS { get; set; }
        public string PAIS_DESCRIPCION { get; set; }
        public string CIUDAD_DESCRIPCION { get; set; }
        public string NOMBRE_COMPLETO { get; set; }
        public string USUARIO_EMAIL { get; set; }
        /// <summary>
        /// Both lists are null until assigned, so code that walks them must check for null first.
        /// </summary>
        public List<CatViaticosModel> DETALLE_VIATICOS { get; set; }
        public List<HistoriaViaticosModel> DETALLE_HISTORIA { get; set; }
        public string USER_CODE { get; set; }
        public int NUM_INTENTOS { get; set; }
        public bool? AUTORIZACION_DIRECTA { get; set; }
        public string NOTAS_DEL_AUTORIZADOR { get; set; }
        public int ESTATUS_INTERNO { get; set; }
        /// <summary>
        /// A separate property from AUTORIZACION_DIRECTA, differing from it only in letter case.
        /// </summary>
        public bool? autorizacion_directa { get; set; }
        public string mail_1 { get; set; }
        public string mail_2 { get; set; }
        public string mail_body { get; set; }
        /// <summary>
        /// A FFImageLoading view object held on the model itself.
        /// </summary>
        public CachedImage CachedImage { get; set; }
        public string NOTAS_HISTORIA { get; set; }
        public string PERIODO { get; set; }
    }
}
