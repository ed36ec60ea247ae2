/*
 * Vpos terminal settings for one NodeId: language options and a default language, a linked app
 * name, on/off switches for paylink, manual entry, 3DS, QR, NFC, void, refund, VAS and services,
 * and tab settings. The class is a DataContract, and every property carries [DataMember], so
 * DataContractSerializer writes and reads each one; a property added without the attribute would
 * be left out.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common.DbPropertyLayer
{
    [DataContract]
    public class VposTerminalConfig
    {
        [DataMember]
        public virtual int NodeId { get; set; }
        [DataMember]
        public virtual string LangaugeOption { get; set; }
        [DataMember]
        public virtual string DefaultLanguage { get; set; }
        [DataMember]
        public virtual string LinkedAppName { get; set; }
        [DataMember]
        public virtual bool PaylinkEnabled { get; set; }
        [DataMember]
        public virtual bool ManualEntry { get; set; }
        [DataMember]
        public virtual bool Force3DS { get; set; }
        [DataMember]
        public virtual bool QREnable { get; set; }
        [DataMember]
        public virtual bool NFCEnabled { get; set; }
        [DataMember]
        public virtual bool VoidEnabled { get; set; }
        [DataMember]
        public virtual bool RefundEnabled { get; set; }
        [DataMember]
        public virtual bool VASEnabled { get; set; }
        [DataMember]
        public virtual bool PrivoraServicesEnabled { get; set; }
        /// <summary>
        /// DefaultTab and AvailableTabs are plain strings; this class leaves any list format to the
        /// code that fills them.
        /// </summary>
        [DataMember]
        public virtual string DefaultTab { get; set; }
        [DataMember]
        public virtual string AvailableTabs { get; set; }
        [DataMember]
        public virtual bool IsPresent { get; set; }
    }
}
