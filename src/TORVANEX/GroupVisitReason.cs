/*
 * Holds a reason id and text as an offline Siaqodb entity, with the _Id field indexed and the Id
 * property marked as the sync key.
 */
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;

namespace TORVANEX
{
    public class GroupVisitReason : SiaqodbSyncProvider.SiaqodbOfflineEntity
    {
        [IndexAttribute]
        int _Id;
        string _Reason;

        [Key]
        [UseVariable("_Id")]
        public int Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }

        [UseVariable("_Reason")]
        public string Reason
        {
            get { return this._Reason; }
            set { this._Reason = value; }
        }
    }
}
