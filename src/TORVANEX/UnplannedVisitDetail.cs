/*
 * Captures one unplanned visit as a Siaqodb offline entity. It holds the outlet's name, address
 * and town, the visit date, the call start and end times, GPS points for both ends, and a set of
 * nullable bool flags. UnplannedVisitDetailNo and UnplannedOTNo are both keys with indexed fields,
 * so a record is identified by the pair. As in the other entities, each property stores straight
 * to the field named by its UseVariable attribute, with no checks. The flag names echo other
 * record types such as StockCheck and CreditEvaluation, but nothing in this class links to them.
 */
using System;
using Microsoft.Synchronization.ClientServices;
using Sqo;
using Sqo.Attributes;
using SiaqodbSyncProvider;

namespace TORVANEX
{
    public class UnplannedVisitDetail : SiaqodbOfflineEntity
    {
        /// <summary>
        /// UnplannedVisitDetailNo is the first key part, and its field is indexed.
        /// </summary>
        [Sqo.Attributes.Index]
        string _UnplannedVisitDetailNo;
        [Key]
        [UseVariable("_UnplannedVisitDetailNo")]
        public String UnplannedVisitDetailNo
        {
            get
            {
                return _UnplannedVisitDetailNo;
            }
            set
            {    
                _UnplannedVisitDetailNo = value;
            }
        }

        /// <summary>
        /// UnplannedOTNo is the second key part. One UnplannedVisitDetailNo can appear with several
        /// UnplannedOTNo values, and each pair is a separate record.
        /// </summary>
        [Sqo.Attributes.Index]
        string _UnplannedOTNo;
        [Key]
        [UseVariable("_UnplannedOTNo")]
        public String UnplannedOTNo
        {
            get
            {
                return _UnplannedOTNo;
            }
            set
            {
                _UnplannedOTNo = value;
            }
        }

        /// <summary>
        /// OTName, OTAddress and OTTown are free strings stored with the visit.
        /// </summary>
        string _OTName;
        [UseVariable("_OTName")]
        public String OTName
        {
            get
            {
                return _OTName;
            }
            set
            {
                _OTName = value;
            }
        }

        string _OTAddress;
        [UseVariable("_OTAddress")]
        public String OTAddress
        {
            get
            {
                return _OTAddress;
            }
            set
            {
                _OTAddress = value;
            }
        }

        string _OTTown;
        [UseVariable("_OTTown")]
        public String OTTown
        {
            get
            {
                return _OTTown;
            }
            set
            {
                _OTTown = value;
            }
        }

        /// <summary>
        /// VisitDate is non-nullable and reads DateTime.MinValue until set, while CallStartTime and
        /// CallEndTime below may be null.
        /// </summary>
        DateTime _VisitDate;
        [UseVariable("_VisitDate")]
        public DateTime VisitDate
        {
            get
            {
                return _VisitDate;
            }
            set
            {
                _VisitDate = value;
            }
        }

        string _UserId;
        [UseVariable("_UserId")]
        public String UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                _UserId = value;
            }
        }

        string _Remark;
        [UseVariable("_Remark")]
        public String Remark
        {
            get
            {
                return _Remark;
            }
            set
            {
                _Remark = value;
            }
        }

        /// <summary>
        /// GPSLat and GPSLong are nullable floats, so a missing position stays null instead of
        /// reading as 0. A float keeps about seven significant digits. A value such as 12.345678
        /// already uses eight, so its last digit may not survive exactly.
        /// </summary>
        Nullable<float> _GPSLat;
        [UseVariable("_GPSLat")]
        public Nullable<float> GPSLat
        {
            get
            {
                return _GPSLat;
            }
            set
            {
                _GPSLat = value;
            }
        }

        Nullable<float> _GPSLong;
        [UseVariable("_GPSLong")]
        public Nullable<float> GPSLong
        {
            get
            {
                return _GPSLong;
            }
            set
            {
                _GPSLong = value;
            }
        }

        /// <summary>
        /// CallStartTime and CallEndTime are nullable and are not checked against each other, so a
        /// call can have a start and no end.
        /// </summary>
        Nullable<DateTime> _CallStartTime;
        [UseVariable("_CallStartTime")]
        public Nullable<DateTime> CallStartTime
        {
            get
            {
                return _CallStartTime;
            }
            set
            {
                _CallStartTime = value;
            }
        }

        Nullable<DateTime> _CallEndTime;
        [UseVariable("_CallEndTime")]
        public Nullable<DateTime> CallEndTime
        {
            get
            {
                return _CallEndTime;
            }
            set
            {
                _CallEndTime = value;
            }
        }

        /// <summary>
        /// Each Is...Done flag, here and below, is a nullable bool with three states, and null is
        /// distinct from false. A bare if on one of them will not compile until the null case is
        /// handled.
        /// </summary>
        Nullable<bool> _IsStockCheckDone;
        [UseVariable("_IsStockCheckDone")]
        public Nullable<bool> IsStockCheckDone
        {
            get
            {
                return _IsStockCheckDone;
            }
            set
            {
                _IsStockCheckDone = value;
            }
        }

        Nullable<bool> _IsTotalAgreementDone;
        [UseVariable("_IsTotalAgreementDone")]
        public Nullable<bool> IsTotalAgreementDone
        {
            get
            {
                return _IsTotalAgreementDone;
            }
            set
            {
                _IsTotalAgreementDone = value;
            }
        }

        Nullable<bool> _IsIdeaDone;
        [UseVariable("_IsIdeaDone")]
        public Nullable<bool> IsIdeaDone
        {
            get
            {
                return _IsIdeaDone;
            }
            set
            {
                _IsIdeaDone = value;
            }
        }

        Nullable<bool> _IsImpactDone;
        [UseVariable("_IsImpactDone")]
        public Nullable<bool> IsImpactDone
        {
            get
            {
                return _IsImpactDone;
            }
            set
            {
                _IsImpactDone = value;
            }
        }

        Nullable<bool> _IsEvaluationDone;
        [UseVariable("_IsEvaluationDone")]
        public Nullable<bool> IsEvaluationDone
        {
            get
            {
                return _IsEvaluationDone;
            }
            set
            {
                _IsEvaluationDone = value;
            }
        }

        Nullable<bool> _IsCompetitiveDone;
        [UseVariable("_IsCompetitiveDone")]
        public Nullable<bool> IsCompetitiveDone
        {
            get
            {
                return _IsCompetitiveDone;
            }
            set
            {
                _IsCompetitiveDone = value;
            }
        }


        Nullable<bool> _IsBusinessDevDone;
        [UseVariable("_IsBusinessDevDone")]
        public Nullable<bool> IsBusinessDevDone
        {
            get
            {
                return _IsBusinessDevDone;
            }
            set
            {
                _IsBusinessDevDone = value;
            }
        }


        /// <summary>
        /// EndGPSLat and EndGPSLong mirror the start position fields, with the same float precision
        /// and the same null handling.
        /// </summary>
        Nullable<float> _EndGPSLat;
        [UseVariable("_EndGPSLat")]
        public Nullable<float> EndGPSLat
        {
            get
            {
                return _EndGPSLat;
            }
            set
            {
                _EndGPSLat = value;
            }
        }

        Nullable<float> _EndGPSLong;
        [UseVariable("_EndGPSLong")]
        public Nullable<float> EndGPSLong
        {
            get
            {
                return _EndGPSLong;
            }
            set
            {
                _EndGPSLong = value;
            }
        }

        /// <summary>
        /// Active, and Syncable below, are plain bools that start false on a new object.
        /// </summary>
        bool _Active;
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

        bool _Syncable;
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

        /// <summary>
        /// Version, and BatteryLevel below, are stored as strings, so any number in them is kept as
        /// text and is not range-checked.
        /// </summary>
        string _Version;
        [UseVariable("_Version")]
        public String Version
        {
            get
            {
                return _Version;
            }
            set
            {
                _Version = value;
            }
        }

        string _BatteryLevel;
        [UseVariable("_BatteryLevel")]
        public String BatteryLevel
        {
            get
            {
                return _BatteryLevel;
            }
            set
            {
                _BatteryLevel = value;
            }
        }

        /// <summary>
        /// ZENVAROAccId is non-nullable and reads 0 until set.
        /// </summary>
        int _ZENVAROAccId;
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get
            {
                return _ZENVAROAccId;
            }
            set
            {
                _ZENVAROAccId = value;
            }
        }

                /// <summary>
                /// IsCreditEvalDone is declared last but is one more nullable flag, with the same
                /// three states as the Is...Done fields above.
                /// </summary>
                Nullable<bool> _IsCreditEvalDone;
        [UseVariable("_IsCreditEvalDone")]
        public Nullable<bool> IsCreditEvalDone
        {
            get
            {
                return _IsCreditEvalDone;
            }
            set
            {
                _IsCreditEvalDone = value;
            }
        }

    }
}
