/*
 * Plain data holders with auto-properties and no behavior, carrying an Ambito entry, a record's
 * fields, and a user's account data.
 */
namespace Dynamic
{
    using System;
    
    public class DynamicAmbito
    {
        public string ID { get; set; }
        public string Protocollo { get; set; }
        public string Ambito { get; set; }
        public string Ambito_descrizione { get; set; }
    }
    
    public class DynamicProtocollo
    {
        public string ID { get; set; }
        public string Numero { get; set; }
        /// <summary>
        /// Numero_int sits beside the string Numero, and nothing here keeps the two in step, so
        /// whoever sets one must set the other.
        /// </summary>
        public int Numero_int { get; set; }
        public string Ambito { get; set; }
        public System.DateTime Data { get; set; }
        public string Oggetto { get; set; }
        public string Destinatario { get; set; }
        public string Mittente { get; set; }
        public string Utente { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// Data_creazione and Data_modifica are strings, unlike the DateTime Data, so they are not
        /// parsed or checked.
        /// </summary>
        public string Data_creazione { get; set; }
        public string Data_modifica { get; set; }
        public string FilePath { get; set; }
        public bool FilePathVisible { get; set; }
        public string Protocollo { get; set; }
        public bool entrata { get; set; }
        public string e_u { get; set; }
    }
    
    /// <summary>
    /// Serializable lets runtime formatters write the fields behind all ten properties.
    /// </summary>
    [Serializable]
    public class DynamicUser
    {
        public string id_user { get; set; }
        public string nome { get; set; }
        public string cognome { get; set; }
        /// <summary>
        /// cognome_nome is stored separately and is not derived from cognome and nome here.
        /// </summary>
        public string cognome_nome { get; set; }
        public string email { get; set; }
        public string userid { get; set; }
        public string password { get; set; }
        public string level { get; set; }
        public string ambito { get; set; }
        public bool frozen { get; set; }
    }
}
