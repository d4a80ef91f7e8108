/*
 * The WCF contract of the GUS BIR1.1 service (UslugaBIRzewnPubl): only the operations that
 * BIRSearchService calls, and the search parameters they take.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BIRService
{
    /// <summary>
    /// WCF builds the SOAP action and the body element names from this namespace, so it must equal
    /// the service's. The stub uses the same value in its replies.
    /// </summary>
    [ServiceContract(Namespace = "http://CIS/BIR/PUBL/2014/07")]
    public interface IUslugaBIRzewnPubl
    {
        [OperationContract]
        string Zaloguj(string pKluczUzytkownika);

        [OperationContract]
        bool Wyloguj(string pIdentyfikatorSesji);

        [OperationContract]
        string DaneSzukajPodmioty(ParametryWyszukiwania pParametryWyszukiwania);

        [OperationContract]
        string DanePobierzPelnyRaport(string pRegon, string pNazwaRaportu);

        [OperationContract]
        string DanePobierzRaportZbiorczy(string pDataRaportu, string pNazwaRaportu);
    }

    [DataContract(Namespace = "http://CIS/BIR/PUBL/2014/07/DataContract")]
    public class ParametryWyszukiwania
    {
        /// <summary>
        /// EmitDefaultValue = false omits null members from the message. A search therefore sends
        /// only the one key that was set, and the stub reads each missing key as "".
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string Krs { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Nip { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Regon { get; set; }
    }
}
