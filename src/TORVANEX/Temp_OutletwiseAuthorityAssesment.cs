/*
 * Holds one pairing of an outlet and an authority assessment entry as a Siaqodb offline entity for
 * the sync provider. OTNo and AuthoAssesmentId both carry [Key] and [Index], so the pair names a
 * row and one outlet can have many entries.
 */
using System;
using Sqo.Attributes;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
    public class Temp_OutletwiseAuthorityAssesment:SiaqodbOfflineEntity
    {
        [Index]
        private string _OTNo;
        [UseVariable("_OTNo")]
        [Key]
        public string OTNo
        {
            get { return _OTNo; }
            set { _OTNo = value; }
        }
        [Index]
        private int _AuthoAssesmentId;
        /// <summary>
        /// The string must match the field name exactly; renaming _AuthoAssesmentId alone would
        /// leave this property without its stored value.
        /// </summary>
        [UseVariable("_AuthoAssesmentId")]
        [Key]
        public int AuthoAssesmentId
        {
            get { return _AuthoAssesmentId; }
            set { _AuthoAssesmentId = value; }
        }
        private string _UserId;
        [UseVariable("_UserId")]
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }
        private bool _Syncable;
        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get { return _Syncable; }
            set { _Syncable = value; }
        }
        /// <summary>
        /// Active, Syncable, VisitDate and ZENVAROAccId are not nullable, so a row never given them
        /// reads false, DateTime.MinValue or 0 rather than null.
        /// </summary>
        private bool _Active;
        [UseVariable("_Active")]
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }
        private DateTime _VisitDate;
        [UseVariable("_VisitDate")]
        public DateTime VisitDate
        {
            get { return _VisitDate; }
            set { _VisitDate = value; }
        }
        private int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return _ZENVAROAccId; }
            set { _ZENVAROAccId = value; }
        }
        private string _NewOTNo;
        [UseVariable("_NewOTNo")]
        public string NewOTNo
        {
            get { return _NewOTNo; }
            set { _NewOTNo = value; }
        }
    }
}
