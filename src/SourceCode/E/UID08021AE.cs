/*
 * Holds one ADJHDTM adjustment header row, with page and security state kept alongside it. The
 * mapped properties carry AttributeMapping to tie each one to a table and column. The unmapped
 * ones hold the processing status, the exception list, the security codes and the audit fields.
 * DATA_STATUS_CODE starts as "Unproven", and the UI handler copies a retrieved entity into its
 * view only when this is "Verified". PK_DATA derives an encoded key from ADJ_NO on each read.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
  /// <summary>
  /// UID08021AE
  /// </summary>
    public class UID08021AE : EntityObject
    {

        #region ===== ATTRIBUTE: [Mapping] =====

        /// <summary>
        /// ADJ_NO is the only field that PICKUP and ACTIVETAB fill before retrieval. PK_DATA is
        /// also built from it.
        /// </summary>
        [AttributeMapping(TableName = "ADJHDTM", ColumnName = "ADJ_NO")]
        public string ADJ_NO
        {
			get { return this._ADJ_NO; }
			set { this._ADJ_NO = value; }
		}

        [AttributeMapping(TableName="ADJHDTM", ColumnName="COMP_CODE")]
        public string COMP_CODE
        {
			get { return this._COMP_CODE; }
			set { this._COMP_CODE = value; }
		}

        [AttributeMapping(TableName="ADJHDTM", ColumnName="ODTP_STATUS")]
        public string ODTP_STATUS
        {
			get { return this._ODTP_STATUS; }
			set { this._ODTP_STATUS = value; }
		}
		
		[AttributeMapping(TableName = "ADJHDTM", ColumnName = "TRANS_CODE")]
		public string TRANS_CODE
		{
			get { return this._TRANS_CODE; }
			set { this._TRANS_CODE = value; }
		}

        [AttributeMapping(TableName="ADJHDTM", ColumnName="WH_CODE")]
        public string WH_CODE
        {
			get { return this._WH_CODE; }
			set { this._WH_CODE = value; }
		}
		
		/// <summary>
		/// The only DateTime property. Its field has no initialiser, so it reads as
		/// DateTime.MinValue until set.
		/// </summary>
		private DateTime _TRANS_DATE;
		[AttributeMapping(TableName = "ADJHDTM", ColumnName = "TRANS_DATE")]
		public DateTime TRANS_DATE
		{
		    get { return this._TRANS_DATE; }
		    set { this._TRANS_DATE = value; }
		}

        [AttributeMapping(TableName="ADJHDTM", ColumnName="ODTP_CODE")]
        public string ODTP_CODE
        {
			get { return this._ODTP_CODE; }
			set { this._ODTP_CODE = value; }
		}

        [AttributeMapping(TableName="ADJHDTM", ColumnName="REFX_NO")]
        public string REFX_NO
        {
			get { return this._REFX_NO; }
			set { this._REFX_NO = value; }
		}

        [AttributeMapping(TableName="ADJHDTM", ColumnName="ADJ_ODTP_RMKS")]
        public string ADJ_ODTP_RMKS
        {
            get { return this._ADJ_ODTP_RMKS; }
			set { this._ADJ_ODTP_RMKS = value; }
		}

        /// <summary>
        /// String fields start as "" rather than null, so the mapped getters return "" on a new
        /// entity.
        /// </summary>
        private string _ADJ_NO = "";
        private string _COMP_CODE = "";
        private string _ODTP_STATUS = "";
        private string _TRANS_CODE = "";
        private string _WH_CODE = "";
        private string _ODTP_CODE = "";
        private string _REFX_NO = "";
        private string _ADJ_ODTP_RMKS = "";

        #endregion ===== ATTRIBUTE: [Mapping] =====

        #region ===== ATTRIBUTE: [Non-Mapping] =====

        /// <summary>
        /// list of exceptions.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();

        private string _DATA_ATVT_CODE = "";
        public string DATA_ATVT_CODE
        {
            get { return this._DATA_ATVT_CODE; }
            set { this._DATA_ATVT_CODE = value; }
        }

        /// <summary>
        /// "Unproven" is the starting value. The UI's OnRetrieve accepts a result only when the
        /// model has set this to "Verified".
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        public string DATA_STATUS_CODE
        {
            get { return this._DATA_STATUS_CODE; }
            set { this._DATA_STATUS_CODE = value; }
        }

        private string _ATVT_CODE = "";
        public string ATVT_CODE
        {
            get { return this._ATVT_CODE; }
            set { this._ATVT_CODE = value; }
        }

        private string _P_DATA = "";
        public string P_DATA
        {
            get { return this._P_DATA; }
            set { this._P_DATA = value; }
        }

        /// <summary>
        /// Each entity creates its own Wxf, so entities never share one unless the setter assigns
        /// it.
        /// </summary>
        private Wxf _Wxf = new Wxf();
        public Wxf Wxf
        {
            get { return this._Wxf; }
            set { this._Wxf = value; }
        }

        /// <summary>
        /// Recomputed on every read from the current ADJ_NO, e.g. ADJ_NO "A1" gives the Base64
        /// encoding of the text "ADJ_NO=A1". It has no setter.
        /// </summary>
        public string PK_DATA
        {
            get { return Ixlelin.Framework.Util.ZZGeneral.Base64Encoder("ADJ_NO=" + this._ADJ_NO); }
        }

        #endregion ===== ATTRIBUTE: [Non-Mapping] =====

        #region ===== ATTRIBUTE: [Security Related] =====

        private string _USECURITY_CODE1 = "";
        public string USECURITY_CODE1
        {
            get { return this._USECURITY_CODE1; }
            set { this._USECURITY_CODE1 = value; }
        }

        private string _USECURITY_CODE2 = "";
        public string USECURITY_CODE2
        {
            get { return this._USECURITY_CODE2; }
            set { this._USECURITY_CODE2 = value; }
        }

        private string _USECURITY_CODE3 = "";
        public string USECURITY_CODE3
        {
            get { return this._USECURITY_CODE3; }
            set { this._USECURITY_CODE3 = value; }
        }

        private string _USECURITY_CODE4 = "";
        public string USECURITY_CODE4
        {
            get { return this._USECURITY_CODE4; }
            set { this._USECURITY_CODE4 = value; }
        }

        private string _USECURITY_CODE5 = "";
        public string USECURITY_CODE5
        {
            get { return this._USECURITY_CODE5; }
            set { this._USECURITY_CODE5 = value; }
        }

        private string _USECURITY_CODE6 = "";
        public string USECURITY_CODE6
        {
            get { return this._USECURITY_CODE6; }
            set { this._USECURITY_CODE6 = value; }
        }

        /// <summary>
        /// Starts at 50, unlike the other security fields, which start as empty strings.
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        public int USECURITY_RIGHT
        {
            get { return this._USECURITY_RIGHT; }
            set { this._USECURITY_RIGHT = value; }
        }

        /// <summary>
        /// Audit dates and users are kept as strings starting at "", not as DateTime values.
        /// </summary>
        private string _UZADD_DATE = "";
        public string UZADD_DATE
        {
            get { return this._UZADD_DATE; }
            set { this._UZADD_DATE = value; }
        }

        private string _UZADD_USER = "";
        public string UZADD_USER
        {
            get { return this._UZADD_USER; }
            set { this._UZADD_USER = value; }
        }

        private string _UZCHG_DATE = "";
        public string UZCHG_DATE
        {
            get { return this._UZCHG_DATE; }
            set { this._UZCHG_DATE = value; }
        }

        private string _UZCHG_USER = "";
        public string UZCHG_USER
        {
            get { return this._UZCHG_USER; }
            set { this._UZCHG_USER = value; }
        }

        #endregion ===== ATTRIBUTE: [Security Related] =====
    }
}
