/*
 * Describes an outlet group as an offline Siaqodb entity with an indexed int GroupId as its sync
 * key, plus a name, user id, visit date, account id and two flags; every property simply reads or
 * writes its field.
 */
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
using System;

namespace TORVANEX
{
    public class OutletGroup : SiaqodbSyncProvider.SiaqodbOfflineEntity
    {
        [IndexAttribute]
        int _GroupId;
        string _GroupName;
        string _UserId;
        /// <summary>
        /// _Active and _Deleted are independent flags that read false until set, so the class lets
        /// a group be both active and deleted.
        /// </summary>
        bool _Active;
        /// <summary>
        /// Non-nullable, so _VisitDate reads DateTime.MinValue and _ZENVAROAccId reads 0 until
        /// assigned.
        /// </summary>
        DateTime _VisitDate;
        int _ZENVAROAccId;
        bool _Deleted;

        [Key]
        [UseVariable("_GroupId")]
        public int GroupId
        {
            get { return this._GroupId; }
            set { this._GroupId = value; }
        }

        [UseVariable("_GroupName")]
        public string GroupName
        {
            get { return this._GroupName; }
            set { this._GroupName = value; }
        }

        [UseVariable("_UserId")]
        public string UserId
        {
            get { return this._UserId; }
            set { this._UserId = value; }
        }

        [UseVariable("_Active")]
        public bool Active
        {
            get { return this._Active; }
            set { this._Active = value; }
        }

        [UseVariable("_VisitDate")]
        public DateTime VisitDate
        {
            get { return this._VisitDate; }
            set { this._VisitDate = value; }
        }

        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return this._ZENVAROAccId; }
            set { this._ZENVAROAccId = value; }
        }

        [UseVariable("_Deleted")]
        public bool Deleted
        {
            get { return this._Deleted; }
            set { this._Deleted = value; }
        }
    }
}
