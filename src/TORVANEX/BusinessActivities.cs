/*
 * Holds an activity record as an offline Siaqodb entity with an indexed int key and two
 * independent flags; each property reads and writes its backing field with no checks.
 */
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;

namespace TORVANEX
{
    public class BusinessActivities : SiaqodbOfflineEntity
    {
        [IndexAttribute]
        int _Id;
        string _Activity;
        /// <summary>
        /// Active and Syncable are plain stored flags that read false until set, and nothing in
        /// this class filters records by either.
        /// </summary>
        bool _Active;
        bool _Syncable;

        [Key]
        [UseVariable("_Id")]
        public int Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }

        [UseVariable("_Activity")]
        public string Activity
        {
            get { return this._Activity; }
            set { this._Activity = value; }
        }

        [UseVariable("_Active")]
        public bool Active
        {
            get { return this._Active; }
            set { this._Active = value; }
        }

        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get { return this._Syncable; }
            set { this._Syncable = value; }
        }
    }
}
