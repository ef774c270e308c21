namespace GenericApp.Code
{
    /// <summary>
    /// Constants shared by the app: session keys in Application.Properties, the server address and
    /// the codes the server answers with.
    /// </summary>
    public static class CTE
    {
        public const string SESSION_IS_LOGGED_IN = "SESSION_IS_LOGGED_IN";
        public const string SESSION_USER_CODE = "SESSION_USER_CODE";
        public const string SESSION_CUSTOMER_CODE = "SESSION_CUSTOMER_CODE";
        public const string SESSION_TOKEN = "SESSION_TOKEN";
        public const string SESSION_IS_OPERATOR = "SESSION_IS_OPERATOR";
        public const string SESSION_IS_AUTORIZATOR = "SESSION_IS_AUTORIZATOR";
        public const string SESSION_PERFIL = "SESSION_PERFIL";

        /// <summary>
        /// Ends with '/': LoginPage appends "Token". Not a const, so tests can point it at their
        /// own server.
        /// </summary>
        public static string SERVER_URL = "http://localhost:5080/";

        public const string PERFIL_AUTORIZADOR = "AUTORIZADOR";
        public const int CTE_TRANSACCION_CORRECTA = 1;
        /// <summary>
        /// ESTATUS_INTERNO of a closed request.
        /// </summary>
        public const int SOLICITUD_CERRADA = 2;
        public const string IS_DISABLED = "DISABLED";

        public const string PRIMARY_COLOR = "#764A9E";
        public const string TEXT_COLOR = "#FFFFFF";
    }
}
