#pragma warning disable 1591

namespace WcfService1 {
    
    
    /// <summary>
    /// Name and Namespace fix the XML element name and namespace the serializer reads and writes,
    /// so they must match the service's contract. With no Order set, members are written in ordinal
    /// name order, so Company through UserId come before company through userid.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="DeviceDetails", Namespace="http://schemas.datacontract.org/2004/07/WcfService1")]
    public class DeviceDetails : object {
        
        private string CompanyField;
        
        private string NameField;
        
        /// <summary>
        /// Integer fields default to zero when their element is missing, so zero cannot be told
        /// apart from absence.
        /// </summary>
        private int RowcountField;
        
        private int SalesrepAccIdField;
        
        private string SyncURLField;
        
        /// <summary>
        /// Today is carried as a string, so no date parsing happens during deserialization.
        /// </summary>
        private string TodayField;
        
        private string UserIdField;
        
        private string company1Field;
        
        private string name1Field;
        
        private int rowcount1Field;
        
        private int salesrepaccField;
        
        private string synurlField;
        
        private string today1Field;
        
        private string userid1Field;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Company {
            get {
                return this.CompanyField;
            }
            set {
                this.CompanyField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Rowcount {
            get {
                return this.RowcountField;
            }
            set {
                this.RowcountField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int SalesrepAccId {
            get {
                return this.SalesrepAccIdField;
            }
            set {
                this.SalesrepAccIdField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SyncURL {
            get {
                return this.SyncURLField;
            }
            set {
                this.SyncURLField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Today {
            get {
                return this.TodayField;
            }
            set {
                this.TodayField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string UserId {
            get {
                return this.UserIdField;
            }
            set {
                this.UserIdField = value;
            }
        }
        
        /// <summary>
        /// Serialized as "company", separate from the "Company" element above; a message may fill
        /// either or both.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Name="company")]
        public string company1 {
            get {
                return this.company1Field;
            }
            set {
                this.company1Field = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Name="name")]
        public string name1 {
            get {
                return this.name1Field;
            }
            set {
                this.name1Field = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Name="rowcount")]
        public int rowcount1 {
            get {
                return this.rowcount1Field;
            }
            set {
                this.rowcount1Field = value;
            }
        }
        
        /// <summary>
        /// No Name is given, so these two serialize under the property names salesrepacc and
        /// synurl.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int salesrepacc {
            get {
                return this.salesrepaccField;
            }
            set {
                this.salesrepaccField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string synurl {
            get {
                return this.synurlField;
            }
            set {
                this.synurlField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Name="today")]
        public string today1 {
            get {
                return this.today1Field;
            }
            set {
                this.today1Field = value;
            }
        }
        
        /// <summary>
        /// The 1 suffix appears only in the C# name; the element is "userid", as with company,
        /// name, rowcount and today.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Name="userid")]
        public string userid1 {
            get {
                return this.userid1Field;
            }
            set {
                this.userid1Field = value;
            }
        }
    }
}

#pragma warning restore 1591
