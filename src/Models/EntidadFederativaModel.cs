/*
 * Data holder for one entry with an integer ID, a description, and user code and name.
 */
using Newtonsoft.Json;
namespace GenericApp.Models
{
    public class EntidadFederativaModel
    {
        public int ID { get; set; }

        public string DESCRIPCION { get; set; }

        public string USER_CODE { get; set; }

        public string USER_NAME { get; set; }
    }
}
