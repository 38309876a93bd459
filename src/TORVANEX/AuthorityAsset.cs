/*
 * Holds an id and name pair as an offline Siaqodb entity; the backing field _Id is indexed and its
 * Id property is the sync key.
 */
using SiaqodbSyncProvider;
using Sqo.Attributes;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
    public class AuthorityAsset : SiaqodbOfflineEntity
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
