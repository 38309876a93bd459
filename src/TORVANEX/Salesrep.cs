/*
 * Defines a record for a sales representative, keyed by an int Id, with a name, a contact number,
 * a nullable Active flag, a Syncable flag, a user and an account id. It is stored and synchronised
 * through SiaqodbOfflineEntity, and each property wraps the private field named in its UseVariable
 * attribute.
 */
using System;
using Microsoft.Synchronization.ClientServices;
using Microsoft.Synchronization;
using Sqo;
using Sqo.Attributes;
using SiaqodbSyncProvider;



namespace TORVANEX
{
    /// <summary>
    /// Salesrep Data Object
    /// </summary>
    public class Salesrep : SiaqodbOfflineEntity
    {
        /// <summary>
        /// Id is an int key, so a new instance reads as Id 0 until it is assigned.
        /// </summary>
        [IndexAttribute]
        private int _Id;
        [Key]
        [UseVariable("_Id")]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private string _Name;
        [UseVariable("_Name")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// Active is a nullable bool here, unlike the plain bool in most other records. It can be
        /// null as well as true or false.
        /// </summary>
        private bool? _Active;
        [UseVariable("_Active")]
        public bool? Active
        {
            get { return _Active; }
            set { _Active = value; }
        }
        /// <summary>
        /// ContactNo is kept as a string, so leading zeros and a leading '+' survive as typed.
        /// </summary>
        private string _ContactNo;
        [UseVariable("_ContactNo")]
        public string ContactNo
        {
            get { return _ContactNo; }
            set { _ContactNo = value; }
        }
        private bool _Syncable;
        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get { return _Syncable; }
            set { _Syncable = value; }
        }
        private string _UserId;
        [UseVariable("_UserId")]
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        private int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }

        /// <summary>
        /// Parameterless constructor. Name, ContactNo, UserId and Active start as null, and
        /// Syncable starts as false.
        /// </summary>
        public Salesrep() { }
    }
}
