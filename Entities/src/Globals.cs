using System;

namespace Entities
{
    /// <summary>
    /// Classe delle variabili globali, su di esse si appoggiano le altre dll e il programma in generale
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// per accedere al db
        /// </summary>
        public static readonly string ConnectionString = "provider=Microsoft.Jet.OLEDB.4.0;Data Source="
                                + AppDomain.CurrentDomain.BaseDirectory
                                + "App_Data\\protocollo.mdb;";
    }
}
