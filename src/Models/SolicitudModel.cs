/*
 * Plain data classes that Json.NET reads and writes using the property names as JSON keys, since
 * no attributes rename them. SolicitudModel is both the request body and the reply for the
 * CallBackend calls, and RETURN_DATA is the reply to Guardar and Autorizar. Nullable properties
 * accept JSON null. A JSON null for a non-nullable int or decimal makes deserialization throw.
 */
using System;
using System.Collections.Generic;

namespace GenericApp.Models
{
    /// <summary>
    /// The CallBackend list calls overwrite PERIODO, FECHA_INICIO_STR, FECHA_FIN_STR and
    /// MONTO_SOLICITADO_STR on the device after deserializing, building them from the raw dates and
    /// amount.
    /// </summary>
    public class SolicitudModel
    {
        /// <summary>
        /// A plain int, so an absent key leaves it at 0.
        /// </summary>
        public int SOLICITUD_ID { get; set; }
        /// <summary>
        /// CallBackend fills USUARIO_ID and USER_CODE with the same session user code.
        /// </summary>
        public string USUARIO_ID { get; set; }
        public int? SINIESTRO_ID { get; set; }
        public int PAIS_ID { get; set; }
        public int? ESTADO_ID { get; set; }
        public string PERIODO { get; set; }
        public string MONTO_SOLICITADO_STR { get; set; }
        public int? MUNICIPIO_ID { get; set; }
        public string TIPO_SOLICITUD { get; set; }
        public string NUMERO_SOLICITUD { get; set; }
        /// <summary>
        /// CallBackend reads 'VALIDAR' and 'APROBADA' here and may replace them with a display text
        /// or 'CERRADA'. After MyRequests, this field therefore holds display text, not the server
        /// value.
        /// </summary>
        public string ESTATUS_SOLICITUD { get; set; }
        public string ESTATUS_FACTURACION { get; set; }
        public DateTime? FECHA_SOLICITUD { get; set; }
        public string NUMERO_SINIESTRO { get; set; }
        public string NUMERO_POLIZA { get; set; }
        /// <summary>
        /// The list calls format a null start or end as DateTime.MinValue's date instead of
        /// failing.
        /// </summary>
        public DateTime? FECHA_INICIO { get; set; }
        public DateTime? FECHA_FIN { get; set; }
        public DateTime? FECHA_REGISTRO { get; set; }
        public string NOTAS { get; set; }
        /// <summary>
        /// An absent key leaves 0, which the list calls show as zero in the local currency. A JSON
        /// null throws, and the whole list call then ends in its catch.
        /// </summary>
        public decimal MONTO_TOTAL_SOLICITADO { get; set; }
        /// <summary>
        /// The list calls fill MONTO_SOLICITADO_STR, not this property.
        /// </summary>
        public string MONTO_TOTAL_SOLICITADO_STR { get; set; }
        public decimal? SALDO_POR_COMPROBAR { get; set; }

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
        /// Stays null when the key is absent, so callers must not assume an empty list.
        /// </summary>
        public List<CatViaticosModel> DETALLE_VIATICOS { get; set; }
        public List<HistoriaViaticosModel> DETALLE_HISTORIA { get; set; }
        public string USER_CODE { get; set; }
        public int? NUM_INTENTOS { get; set; }
        /// <summary>
        /// AUTORIZACION_DIRECTA and autorizacion_directa differ only by case. Json.NET writes both
        /// as separate keys, and when reading it gives a key that matches one of them exactly to
        /// that property.
        /// </summary>
        public bool? AUTORIZACION_DIRECTA { get; set; }
        public string NOTAS_DEL_AUTORIZADOR { get; set; }
        /// <summary>
        /// The list calls compare this with CTE.SOLICITUD_CERRADA, and a match sets
        /// ESTATUS_SOLICITUD to 'CERRADA'.
        /// </summary>
        public int ESTATUS_INTERNO { get; set; }
        public bool? autorizacion_directa { get; set; }
        public string MAIL_FINANZAS { get; set; }
        public string MAIL_CONTABILIDAD { get; set; }
        public string MAIL_ADMINISTRACION_LATAM { get; set; }
        public string MAIL_VIATICOS { get; set; }
        public string MAIL_BODY { get; set; }
        public string MAIL_BODY_SIN_BANCO { get; set; }
        /// <summary>
        /// The list calls set this to an empty string for 'APROBADA' items.
        /// </summary>
        public string NOTAS_HISTORIA { get; set; }
        public bool? DEPOSITADO { get; set; }
        public bool? FACTURADO { get; set; }
        public DateTime? FECHA_DEPOSITO { get; set; }
        public DateTime? FECHA_FACTURACION { get; set; }
        public string NUMERO_EMPLEADO { get; set; }
        public string RFC_EMPLEADO { get; set; }
        public string NSS_EMPLEADO { get; set; }
        public string CURP_EMPLEADO { get; set; }
        public string BANCO_DESC { get; set; }
        public string FECHA_INICIO_STR { get; set; }
        public string FECHA_FIN_STR { get; set; }
        public string FECHA_SOLICITUD_STR { get; set; }
        public string FECHA_REGISTRO_STR { get; set; }
        public string ESTATUS_COMPROBACION { get; set; }
        public int? NUM_INTENTOS_COMPROBACION { get; set; }
        public DateTime? FECHA_ENVIO_COMPROBACION { get; set; }
        public int TIPO_CONSULTA { get; set; }
        public string ESTADO_DESCRIPCION { get; set; }
        public string MUNICIPIO_DESCRIPCION { get; set; }
        public int? DIAS_PING_PONG { get; set; }
        public string FLAG_SOLICITAR_REEMBOLSO { get; set; }
        public string COMENTARIOS_PARA_REEMBOLSO { get; set; }
        public DateTime? FECHA_CREACION_REEMBOLSO { get; set; }
        public DateTime? FECHA_AUTORIZACION_REEMBOLSO { get; set; }
        public decimal MONTO_SOLICITADO_REEMBOLSO { get; set; }
        public string NOTAS_EMPLEADO_REEMBOLSO { get; set; }
        public int EMPRESA_ID { get; set; }
        public string EMPRESA_DESC { get; set; }
        public string EMPRESA_ALIAS { get; set; }
        public string ESTATUS_REEMBOLSO { get; set; }
        public string SUBJECT_TITLE { get; set; }
        public string SUBJECT_CODE_FOR_EMAIL { get; set; }
        public string CUENTA_BANCOMER { get; set; }
        public string BANCO_DESCRIPCION { get; set; }
        public string DIAS_SIN_COMPROBAR { get; set; }
        public decimal? DIFERENCIA_SALDO { get; set; }

    }

    public class CurrentUserModel
    {
        public string USER_CODE { get; set; }
    }

    /// <summary>
    /// Amounts and day counts are nullable decimals, so a row can arrive without them. The ids are
    /// plain ints that default to 0.
    /// </summary>
    public class SolicitudDetalleModel
    {
        public int CONCEPTO_ID { get; set; }
        public int SOLICITUD_ID { get; set; }
        public string USER_CODE { get; set; }
        public string DESCRIPCION { get; set; }
        public decimal? MONTO_CONCEPTO { get; set; }
        public decimal? DIAS_ESTANCIA { get; set; }
        public string TIPO_GASTO { get; set; }
        public string NOTAS { get; set; }
        public string UNIDAD { get; set; }
        public int CAT_VIATICO_ID { get; set; }
        public int ID { get; set; }
    }

    /// <summary>
    /// File content travels inline in up to five BASE64FILE strings, alongside PATH_PDF, PATH_XML
    /// and PATH_IMAGEN. VOBO_FINANZAS is bool? here but a string in SendData, so copying between
    /// the two needs a conversion.
    /// </summary>
    public class ComprobanteMovilModel
    {
        public int COMPROBANTE_ID { get; set; }
        public int CONCEPTO_ID { get; set; }
        public int SOLICITUD_ID { get; set; }
        public DateTime? FECHA_FACTURA { get; set; }
        public DateTime? FECHA_REGISTRO { get; set; }
        public string PATH_PDF { get; set; }
        public string PATH_XML { get; set; }
        public string PATH_IMAGEN { get; set; }
        public string FOLIO_FISCAL { get; set; }
        public string EMISOR_NOMBRE { get; set; }
        public string EMISOR_RFC { get; set; }
        public string EMISOR_FORMA_PAGO { get; set; }
        public decimal? SUBTOTAL { get; set; }
        public decimal? TOTAL { get; set; }
        public decimal? IVA { get; set; }
        public string CONCEPTO { get; set; }
        public int ORIGEN_DATOS { get; set; }
        public string NOTAS { get; set; }
        public bool? VOBO_FINANZAS { get; set; }
        public string NOTAS_FINANZAS { get; set; }
        public DateTime? FECHA_FINANZAS { get; set; }
        public decimal? MONTO_AUTORIZADO_FINANZAS { get; set; }
        public decimal? MONTO_CAPTURADO { get; set; }
        public string USER_CODE { get; set; }
        public DateTime? FECHA_GASTO { get; set; }
        public int KILOMETRAJE { get; set; }
        public string BASE64FILE1 { get; set; }
        public string BASE64FILE2 { get; set; }
        public string BASE64FILE3 { get; set; }
        public string BASE64FILE4 { get; set; }
        public string BASE64FILE5 { get; set; }
        public string NOMBRE_ARCHIVO { get; set; }
        public bool? IS_ROOTFOLDER { get; set; }
        public int PARENT_ID { get; set; }
        public string TIPO_VIATICO { get; set; }
        public string RESUMEN_INFORMACION { get; set; }
        public string AUTORIZADO_SI_NO { get; set; }
    }

    public class JsonParamsGetCustomerCode
    {
        public string USER_CODE { get; set; }
        public string CUSTOMER_CODE { get; set; }
    }

    /// <summary>
    /// SendRequest returns null instead of an instance on any failure, so check for null before
    /// reading Code or Message.
    /// </summary>
    public class RETURN_DATA
    {
        public int Id { get; set; }
        public string Message { get; set; }
        public int Code { get; set; }
        public int ReturnId { get; set; }
        public string JsonData { get; set; }
        public string FTP_SERVER { get; set; }
        public int FTP_PORT { get; set; }
        public string FTP_USER_NAME { get; set; }
        public string FTP_PWD { get; set; }
        public string ACTIVE { get; set; }
        public string USER_CAN_VIEW { get; set; }
        public int IS_ADMIN { get; set; }

        public int NEW_ID { get; set; }
        public int LOCAL_ID { get; set; }

        public string DELETE_AFTER_PUBLISED { get; set; }
        public bool? AUTORIZACION_DIRECTA { get; set; }
    }

    /// <summary>
    /// A flat parameter set with two recipient fields, ToEmail1 and ToEmail2, plus subject and body
    /// text.
    /// </summary>
    public class JsonSendDocument
    {
        public int ID { get; set; }
        public string USER_CODE { get; set; }
        public string CUSTOMER_CODE { get; set; }
        public string ToEmail1 { get; set; }
        public string ToEmail2 { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}
