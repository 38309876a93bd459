/*
 * Holds a visit reason id and name as an offline Siaqodb entity; the backing field _Id is indexed,
 * Id is the sync key, and ReasonName reads null until set.
 */
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;

namespace TORVANEX
{
    public class CustomerVisitReason : SiaqodbSyncProvider.SiaqodbOfflineEntity
    {
        [IndexAttribute]
        int _Id;
        string _ReasonName;

        [UseVariable("_Id")]
        [Key]
        public int Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }

        [UseVariable("_ReasonName")]
        public string ReasonName
        {
            get { return this._ReasonName; }
            set { this._ReasonName = value; }
        }
    }
}
