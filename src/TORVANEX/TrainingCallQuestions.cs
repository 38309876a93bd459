/*
 * A Siaqodb offline record for one training call question, with a key, question text, an active
 * flag and a sync flag. Each property passes its value through to its own field and does not
 * affect the others.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
namespace TORVANEX
{
    public class TrainingCallQuestions : SiaqodbOfflineEntity
    {
        [Index]
        private int _Id;
        [UseVariable("_Id")]
        [Key]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }
        /// <summary>
        /// The text is stored unchanged, so null and empty strings are accepted.
        /// </summary>
        private string _Question;
        [UseVariable("_Question")]
        public string Question
        {
            get
            {
                return _Question;
            }
            set
            {
                _Question = value;
            }
        }

        /// <summary>
        /// Starts as false, so a question counts as inactive until Active is set to true.
        /// </summary>
        private bool _Active;
        [UseVariable("_Active")]
        public bool Active
        {
            get
            {
                return _Active;
            }
            set
            {
                _Active = value;
            }
        }
        /// <summary>
        /// A flag that this class never reads; it stays false until a caller sets it.
        /// </summary>
        private bool _Syncable;
        [UseVariable("_Syncable")]
        public bool Syncable
        {
            get
            {
                return _Syncable;
            }
            set
            {
                _Syncable = value;
            }
        }
        
    }
}
