/*
 * Data holder for a country entry: id, description, ISO code and a user code.
 */
using Newtonsoft.Json;

namespace GenericApp.Models
{
    public class PaisModel
    {

        public int PAIS_ID { get; set; }

        public string DESCRIPCION { get; set; }

        public string CODIGO_ISO { get; set; }

        public string USER_CODE { get; set; }
    }
}
