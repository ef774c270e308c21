// Stand-in for the app's back-end server (travel requests and receipts), which can't be had here:
// the endpoints the app calls, on data loaded from seed.json and kept in memory while it runs.
using System.Collections.Concurrent;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ViaticosServer
{
    public class Usuario
    {
        public string USER_CODE { get; set; }
        public string PASSWORD { get; set; }
        public string PERFIL { get; set; }
        public string NOMBRE_COMPLETO { get; set; }
    }

    public class Solicitud
    {
        public int SOLICITUD_ID { get; set; }
        public string USUARIO_ID { get; set; }
        public string USER_CODE { get; set; }
        public string NOMBRE_COMPLETO { get; set; }
        public string ESTATUS_SOLICITUD { get; set; }
        public int ESTATUS_INTERNO { get; set; }
        public DateTime? FECHA_SOLICITUD { get; set; }
        public string NUMERO_SINIESTRO { get; set; }
        public string NUMERO_POLIZA { get; set; }
        public string ASEGURADO { get; set; }
        public string ASEGURADORA { get; set; }
        public string AJUSTADOR { get; set; }
        public DateTime? FECHA_INICIO { get; set; }
        public DateTime? FECHA_FIN { get; set; }
        public decimal MONTO_TOTAL_SOLICITADO { get; set; }
        public string NOTAS { get; set; }
        public string NOTAS_DEL_AUTORIZADOR { get; set; }
    }

    public class Comprobante
    {
        public int COMPROBANTE_ID { get; set; }
        public int SOLICITUD_ID { get; set; }
        public string USER_CODE { get; set; }
        public int CONCEPTO_ID { get; set; }
        public string CONCEPTO { get; set; }
        public decimal? MONTO_CAPTURADO { get; set; }
        public DateTime? FECHA_GASTO { get; set; }
        public string NOTAS { get; set; }
        public string BASE64FILE1 { get; set; }
        public string BASE64FILE2 { get; set; }
    }

    public class ReturnData
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public int ReturnId { get; set; }
    }

    class Data
    {
        public List<Usuario> Users { get; set; }
        public List<Solicitud> Solicitudes { get; set; }
        public List<Comprobante> Comprobantes { get; } = new List<Comprobante>();
        public ConcurrentDictionary<string, string> Tokens { get; } = new ConcurrentDictionary<string, string>();
    }

    public static class Server
    {
        const string AUTORIZADOR = "AUTORIZADOR";

        public static void Main(string[] args)
        {
            Create(WebApplication.CreateBuilder(args)).Run();
        }

        /// <summary>
        /// The server on the given URL, with fresh data from seed.json.
        /// </summary>
        public static WebApplication Build(string url)
        {
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(url);
            return Create(builder);
        }

        static WebApplication Create(WebApplicationBuilder builder)
        {
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();
            var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));

            app.MapPost("/Token", (HttpRequest request) =>
            {
                var form = request.Form;
                var user = data.Users.FirstOrDefault(u => u.USER_CODE == form["username"] && u.PASSWORD == form["password"]);
                if (form["grant_type"] != "password" || user == null)
                    return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
                var token = Guid.NewGuid().ToString("N");
                data.Tokens[token] = user.USER_CODE;
                return Results.Json(new { access_token = token, token_type = "bearer", expires_in = 86400 });
            });

            var api = app.MapGroup("/api").AddEndpointFilter(async (context, next) =>
            {
                var header = context.HttpContext.Request.Headers.Authorization.ToString();
                if (!header.StartsWith("Bearer ") || !data.Tokens.TryGetValue(header.Substring(7), out var caller))
                    return Results.Unauthorized();
                context.HttpContext.Items["caller"] = caller;
                return await next(context);
            });
            string Caller(HttpContext context) => (string)context.Items["caller"];
            Usuario FindUser(string code) => data.Users.FirstOrDefault(u => u.USER_CODE == code);
            Solicitud Find(int id) => data.Solicitudes.FirstOrDefault(s => s.SOLICITUD_ID == id);

            api.MapPost("/Usuario/GetPerfilUsuario", (Solicitud body) =>
                FindUser(body.USER_CODE) is Usuario user ? Results.Json(user.PERFIL) : Results.NotFound());

            api.MapPost("/Solicitud/GetAllByEmployee", (Solicitud body) =>
            {
                lock (data)
                    return data.Solicitudes.Where(s => s.USUARIO_ID == body.USUARIO_ID).ToList();
            });

            api.MapPost("/Solicitud/GetAll", () =>
            {
                lock (data)
                    return data.Solicitudes.ToList();
            });

            api.MapPost("/Solicitud/GetOne", (Solicitud body) =>
            {
                lock (data)
                    return Find(body.SOLICITUD_ID) is Solicitud s ? Results.Json(s) : Results.NotFound();
            });

            api.MapPost("/Solicitud/GetRequestStatus", (Solicitud body) =>
            {
                lock (data)
                    return Find(body.SOLICITUD_ID) is Solicitud s ? Results.Json(s.ESTATUS_SOLICITUD) : Results.NotFound();
            });

            api.MapPost("/Solicitud/InsertaComprobanteMovil", (Comprobante body) =>
            {
                lock (data)
                {
                    var solicitud = Find(body.SOLICITUD_ID);
                    if (solicitud == null || solicitud.USUARIO_ID != body.USER_CODE)
                        return new ReturnData { Code = 0, Message = "La solicitud " + body.SOLICITUD_ID + " no existe o no pertenece al usuario" };
                    body.COMPROBANTE_ID = data.Comprobantes.Count + 1;
                    data.Comprobantes.Add(body);
                    return new ReturnData { Code = 1, Message = "Comprobante registrado", ReturnId = body.COMPROBANTE_ID };
                }
            });

            api.MapPost("/Solicitud/Guardar", (Solicitud body, HttpContext context) =>
            {
                var caller = Caller(context);
                lock (data)
                {
                    var solicitud = body.SOLICITUD_ID == 0 ? new Solicitud() : Find(body.SOLICITUD_ID);
                    if (body.SOLICITUD_ID != 0 && (solicitud == null || solicitud.USUARIO_ID != caller || solicitud.ESTATUS_SOLICITUD != "CAPTURA"))
                        return new ReturnData { Code = 0, Message = "Solo se puede modificar una solicitud propia en captura" };
                    if (body.SOLICITUD_ID == 0)
                    {
                        solicitud.SOLICITUD_ID = data.Solicitudes.Max(s => s.SOLICITUD_ID) + 1;
                        solicitud.USUARIO_ID = caller;
                        solicitud.NOMBRE_COMPLETO = FindUser(caller).NOMBRE_COMPLETO;
                        solicitud.ESTATUS_INTERNO = 1;
                        solicitud.FECHA_SOLICITUD = DateTime.Now;
                        data.Solicitudes.Add(solicitud);
                    }
                    solicitud.NUMERO_SINIESTRO = body.NUMERO_SINIESTRO;
                    solicitud.NUMERO_POLIZA = body.NUMERO_POLIZA;
                    solicitud.ASEGURADO = body.ASEGURADO;
                    solicitud.ASEGURADORA = body.ASEGURADORA;
                    solicitud.AJUSTADOR = body.AJUSTADOR;
                    solicitud.FECHA_INICIO = body.FECHA_INICIO;
                    solicitud.FECHA_FIN = body.FECHA_FIN;
                    solicitud.MONTO_TOTAL_SOLICITADO = body.MONTO_TOTAL_SOLICITADO;
                    solicitud.NOTAS = body.NOTAS;
                    solicitud.ESTATUS_SOLICITUD = "VALIDAR";
                    return new ReturnData { Code = 1, Message = "Solicitud enviada", ReturnId = solicitud.SOLICITUD_ID };
                }
            });

            api.MapPost("/Solicitud/Autorizar", (Solicitud body, HttpContext context) =>
            {
                if (FindUser(Caller(context))?.PERFIL != AUTORIZADOR)
                    return new ReturnData { Code = 0, Message = "Solo un autorizador puede autorizar" };
                lock (data)
                {
                    var solicitud = Find(body.SOLICITUD_ID);
                    if (solicitud?.ESTATUS_SOLICITUD != "VALIDAR" || (body.ESTATUS_SOLICITUD != "APROBADA" && body.ESTATUS_SOLICITUD != "CAPTURA"))
                        return new ReturnData { Code = 0, Message = "La solicitud no está por autorizar" };
                    solicitud.ESTATUS_SOLICITUD = body.ESTATUS_SOLICITUD;
                    solicitud.NOTAS_DEL_AUTORIZADOR = body.NOTAS_DEL_AUTORIZADOR;
                    return new ReturnData { Code = 1, Message = "Solicitud " + body.ESTATUS_SOLICITUD, ReturnId = solicitud.SOLICITUD_ID };
                }
            });

            return app;
        }
    }
}
