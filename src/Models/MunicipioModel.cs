/*
 * Data holder pairing an ESTADO_ID with its own ID, a description, a user code and a user name.
 */
using Newtonsoft.Json;
namespace GenericApp.Models
{
    public class MunicipioModel
    {
        public int ESTADO_ID { get; set; }

        public int ID { get; set; }

        public string DESCRIPCION { get; set; }

        public string USER_CODE { get; set; }

        public string USER_NAME { get; set; }
    }
}
