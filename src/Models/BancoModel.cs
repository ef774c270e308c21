/*
 * Plain data holder for a bank entry: an integer id, a description and a user code.
 */
using Newtonsoft.Json;

namespace GenericApp.Models
{
    public class BancoModel
    {

        public int BANCO_ID { get; set; }

        public string DESCRIPCION { get; set; }

        public string USER_CODE { get; set; }
    }
}
