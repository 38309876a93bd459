/*
 * A Siaqodb offline record for one survey menu question, with a key, question text, an active flag
 * and a sync flag. The accessors only store and return values, with no checks between the fields.
 */
using System;
using SiaqodbSyncProvider;
using Microsoft.Synchronization.ClientServices;
using Sqo.Attributes;
namespace TORVANEX
{
    public class SurveyMenuQuestions : SiaqodbOfflineEntity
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
        /// Stored as given, so null and empty text are both allowed.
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
        /// Defaults to false, so new questions are inactive until they are enabled.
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
        /// A flag the class itself never reads; it is false until assigned.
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
