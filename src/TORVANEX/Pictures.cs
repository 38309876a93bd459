/*
 * Describes one stored picture as an offline Siaqodb entity that the sync layer keys by its string
 * PictureNo. It carries the image bytes together with related ids, capture date and time, cell
 * codes and coordinates. Each property is a bare getter and setter over a private field named in
 * its UseVariable attribute. Nothing is validated or derived, and the ids here are mostly nullable
 * ints.
 */
using SiaqodbSyncProvider;
using Sqo.Attributes;
using System;
using Microsoft.Synchronization.ClientServices;

namespace TORVANEX
{
	public class Pictures : SiaqodbOfflineEntity
	{
        /// <summary>
        /// Indexed and used as the [Key]; as a string it reads null until set, with no check for
        /// empty or duplicate values.
        /// </summary>
        [IndexAttribute]
        string _PictureNo;
        /// <summary>
        /// Held as a string rather than an int like the other ids, and reads null until set.
        /// </summary>
        string _VisitheaderId;
        /// <summary>
        /// Date and time are split: _Picturedate is a non-nullable DateTime that reads
        /// DateTime.MinValue when unset, and _PictureTime is free text with no enforced format.
        /// </summary>
        DateTime _Picturedate;
        string _PictureTime;
        /// <summary>
        /// These int ids are nullable, so an unset id reads null and can be told apart from a
        /// stored 0.
        /// </summary>
        int? _CustomerId;
        int? _RouteId;
        int? _DistributionCenterId;
        int? _SalesRepAccId;
        int? _SalesRepId;
        int? _AreaSalesManagerId;
        int? _AreaSalesManagerAccId;
        /// <summary>
        /// Both are nullable ints whose allowed values are not checked here.
        /// </summary>
        int? _PictureType;
        int? _PicCategoryId;
        string _PictureTitle;
        /// <summary>
        /// Image data as a raw byte array; it may be null, and this class applies no size limit or
        /// format check.
        /// </summary>
        byte[] _Picture;
        string _Remarks;
        /// <summary>
        /// Kept as strings with no parsing, so leading zeros survive as written.
        /// </summary>
        string _CellId;
        string _MCC;
        string _LAC;
        /// <summary>
        /// Single-precision coordinates, each null until set: near 80 degrees neighbouring float
        /// values differ by about 7.6e-6 degrees, so finer input is rounded.
        /// </summary>
        float? _GPSLat;
        float? _GPSLong;
        string _UserId;
        int _ZENVAROAccId;

        [UseVariable("_PictureNo")]
        [Key]
        public string PictureNo
        {
            get { return this._PictureNo; }
            set { this._PictureNo = value; }
        }

        [UseVariable("_VisitheaderId")]
        public string VisitheaderId
        {
            get { return this._VisitheaderId; }
            set { this._VisitheaderId = value; }
        }

        [UseVariable("_Picturedate")]
        public DateTime Picturedate
        {
            get { return this._Picturedate; }
            set { this._Picturedate = value; }
        }

        [UseVariable("_PictureTime")]
        public string PictureTime
        {
            get { return this._PictureTime; }
            set { this._PictureTime = value; }
        }

        [UseVariable("_CustomerId")]
        public int? CustomerId
        {
            get { return this._CustomerId; }
            set { this._CustomerId = value; }
        }

        [UseVariable("_RouteId")]
        public int? RouteId
        {
            get { return this._RouteId; }
            set { this._RouteId = value; }
        }

        [UseVariable("_DistributionCenterId")]
        public int? DistributionCenterId
        {
            get { return this._DistributionCenterId; }
            set { this._DistributionCenterId = value; }
        }

        [UseVariable("_SalesRepAccId")]
        public int? SalesRepAccId
        {
            get { return this._SalesRepAccId; }
            set { this._SalesRepAccId = value; }
        }

        [UseVariable("_SalesRepId")]
        public int? SalesRepId
        {
            get { return this._SalesRepId; }
            set { this._SalesRepId = value; }
        }

        [UseVariable("_AreaSalesManagerId")]
        public int? AreaSalesManagerId
        {
            get { return this._AreaSalesManagerId; }
            set { this._AreaSalesManagerId = value; }
        }

        [UseVariable("_AreaSalesManagerAccId")]
        public int? AreaSalesManagerAccId
        {
            get { return this._AreaSalesManagerAccId; }
            set { this._AreaSalesManagerAccId = value; }
        }

        [UseVariable("_PictureType")]
        public int? PictureType
        {
            get { return this._PictureType; }
            set { this._PictureType = value; }
        }

        [UseVariable("_PicCategoryId")]
        public int? PicCategoryId
        {
            get { return this._PicCategoryId; }
            set { this._PicCategoryId = value; }
        }

        [UseVariable("_PictureTitle")]
        public string PictureTitle
        {
            get { return this._PictureTitle; }
            set { this._PictureTitle = value; }
        }

        [UseVariable("_Picture")]
        public byte[] Picture
        {
            // Returns the same array reference that was assigned, not a copy, so changing the
            // returned bytes changes this entity's picture in memory; the setter likewise keeps
            // the caller's array.
            get { return this._Picture; }
            set { this._Picture = value; }
        }

        [UseVariable("_Remarks")]
        public string Remarks
        {
            get { return this._Remarks; }
            set { this._Remarks = value; }
        }

        [UseVariable("_CellId")]
        public string CellId
        {
            get { return this._CellId; }
            set { this._CellId = value; }
        }

        [UseVariable("_MCC")]
        public string MCC
        {
            get { return this._MCC; }
            set { this._MCC = value; }
        }

        [UseVariable("_LAC")]
        public string LAC
        {
            get { return this._LAC; }
            set { this._LAC = value; }
        }

        [UseVariable("_GPSLat")]
        public float? GPSLat
        {
            get { return this._GPSLat; }
            set { this._GPSLat = value; }
        }

        [UseVariable("_GPSLong")]
        public float? GPSLong
        {
            get { return this._GPSLong; }
            set { this._GPSLong = value; }
        }

        [UseVariable("_UserId")]
        public string UserId
        {
            get { return this._UserId; }
            set { this._UserId = value; }
        }

        /// <summary>
        /// ZENVAROAccId is not nullable, so it reads 0 when it has never been set.
        /// </summary>
        [UseVariable("_ZENVAROAccId")]
        public int ZENVAROAccId
        {
            get { return this._ZENVAROAccId; }
            set { this._ZENVAROAccId = value; }
        }
	}
}
