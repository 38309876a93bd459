/*
 * Records which canvass entries apply to an outlet, stored through Siaqodb as an offline entity
 * that the sync provider can send and receive. Rows for one outlet share an OTNo, the same key
 * name Temp_OutletInfo uses, and CanvassById tells them apart, as both carry [Key].
 */
using System;
using Sqo.Attributes;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
    public class Temp_OutletwiseCanvassBy:SiaqodbOfflineEntity
    {
        /// <summary>
        /// [Index] sits on the private field because Siaqodb stores fields; queries written against
        /// OTNo reach it through the UseVariable mapping below.
        /// </summary>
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
        private int _CanvassById;
        [UseVariable("_CanvassById")]
        [Key]
        public int CanvassById
        {
            get { return _CanvassById; }
            set { _CanvassById = value; }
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
        private bool _Active;
        [UseVariable("_Active")]
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; }
        }
        /// <summary>
        /// VisitDate is a plain DateTime, so a row whose date was never set holds
        /// DateTime.MinValue, not null.
        /// </summary>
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
