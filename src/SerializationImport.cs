namespace PrinoVex.MailMigration
{
    /// <summary>
    /// The last Exchange details entered, kept by ExchangeDtlsForm through DataContractSerializer.
    /// </summary>
    public class SerializationImport
    {
        public string StrSrzServerName { get; set; }
        public string StrSrzUserName { get; set; }
        public string StrSrzDomainName { get; set; }
        public string StrSrzMailStorename { get; set; }
        public string StrSrzSystmMailbxFldrPath { get; set; }
        public string StrSrzUserOUPath { get; set; }
        public string StrSrzExchServerName { get; set; }
        public string StrSrzExchangeVersion { get; set; }
    }
}
