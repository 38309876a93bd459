/*
 * Holds an id and name pair as an offline Siaqodb entity; _Id is indexed, Id is the sync key, and
 * Name reads null until set.
 */
using SiaqodbSyncProvider;
using Sqo.Attributes;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
    public class McDisplay : SiaqodbOfflineEntity
    {
        [IndexAttribute]
        int _Id;
        string _Name;

        [UseVariable("_Id")]
        [Key]
        public int Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }

        [UseVariable("_Name")]
        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }
    }
}
