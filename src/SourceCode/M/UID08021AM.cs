/*
 * Manages adjustment documents: a header record in ADJHDTM with detail lines in ADJDTLM, covering
 * defaulting, validation, browsing, create, update, delete and posting. Initialize must run first,
 * after the base class holds Trans, ZZLiveBlock and ZZLOGON_ID, because it hands these to the
 * default, conversion, permission and setting helpers that later calls use. AddNew and Update both
 * run Verify before writing, and Update, Delete and UserDefine refuse a header whose ODTP_STATUS
 * is already "C". The query, result and condition fields, and the TABLE_NAME on the
 * data-permission helper, are shared by all methods and overwritten as each one runs. Posting
 * through UserDefine marks the header "C" and then passes each detail line to the ZZTRANTBM
 * transaction helper as an increase or a decrease.
 */
using Dot.StreamObject;
using Dot.StreamObject.Mapping;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserDefine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Business logic for screen code UID08021A; every permission check and the SQL statement in
    /// Search use that code, while trace calls use the longer class name.
    /// </summary>
    public class UID08021AM : BLogic
    {
        /// <summary>
        /// Tag passed to every trace call and used as the UID_CODE of each posting transaction in
        /// UserDefine.
        /// </summary>
        private const string ZFILE_NAME = "UID08021AM";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Scratch query, result list and condition reused across methods; each lookup replaces
        /// them, so their contents only mean something right after the call that filled them.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;
        private List<EntityObject> objEntityContainer;
        private Condition objCondition;
        /// <summary>
        /// Supplies per-field default values in Default; its screen code is set in the constructor
        /// and its transaction in Initialize.
        /// </summary>
        private ZZDefault objDefault = new ZZDefault();
        /// <summary>
        /// Adds row-level access filters to conditions and yields the security codes for new
        /// headers; its TABLE_NAME is switched before most lookups and otherwise keeps the last
        /// value set.
        /// </summary>
        private ZZDataPermission _DataPermission = new ZZDataPermission();
        /// <summary>
        /// Answers the screen-level rights (ACCESS, ADDNEW, UPDATE, DELETE) tested at the start of
        /// Search, Retrieves, AddNew, Update, Delete and UserDefine.
        /// </summary>
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Holds user settings; Retrieves reads the browse sort direction from it.
        /// </summary>
        private ZZSetting _Setting = new ZZSetting();
        /// <summary>
        /// Formats the audit dates copied back to the entity as strings.
        /// </summary>
        private Ixlelin.Framework.Util.XConvert _Convert = new Ixlelin.Framework.Util.XConvert();
        public UID08021AM()
           : base()
        {
            objDefault.UID_CODE = "UID08021A";

        }

        /// <summary>
        /// Must run after the base class has Trans, ZZLiveBlock and ZZLOGON_ID and before any other
        /// method, since the helpers only receive these values here; _DocsPermission gets no logon
        /// because each rights check passes it explicitly.
        /// </summary>
        public void Initialize()
        {
            objDefault.ZZLiveBlock = this.ZZLiveBlock;
            objDefault.Trans = this.Trans;
            objDefault.ZZLOGON_ID = base.ZZLOGON_ID;
            _Convert.ZZLiveBlock = this.ZZLiveBlock;
            _Convert.Trans = this.Trans;
            _DataPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DataPermission.Trans = this.Trans;
            _DataPermission.TABLE_NAME = "ADJHDTM";
            _DataPermission.ZZLOGON_ID = base.ZZLOGON_ID;
            // Loads the rights for the header table; AddNew calls this again to read the security
            // codes it stamps on a new row.
            _DataPermission.DataAccessRight();
            _DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DocsPermission.Trans = this.Trans;
            _Setting.ZZLOGON_ID = base.ZZLOGON_ID;
            _Setting.Trans = this.Trans;
        }


        /// <summary>
        /// Checks an adjustment header and normalises its codes: every missing required field adds
        /// a DataMiss exception, and each present code is looked up under the data-permission
        /// filter, a missing or unverified row adding DataNotFd. These errors are collected rather
        /// than thrown, so callers see all field errors at once and test Exceptions.Count
        /// afterwards. The final existing-header check does throw, and runs for every ATVT_CODE
        /// except ADDNEW.
        /// </summary>
        public UID08021AE Verify(UID08021AE _Entity)
        {
            // Trimmed first so the header lookup at the end and Update's later reload use the key
            // without stray spaces.
            _Entity.ADJ_NO = _Entity.ADJ_NO.Trim();
            //assurance of necessary properties.

            if (Util.IsNullOrEmpty(_Entity.COMP_CODE))
            {
                // Each of the six required fields is checked independently, so an entity missing
                // both COMP_CODE and WH_CODE gets two DataMiss entries.
                _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataMiss", ""));

            }
            if (Util.IsNullOrEmpty(_Entity.TRANS_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataMiss", ""));

            }
            if (Util.IsNullOrEmpty(_Entity.WH_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("WH_CODE", "DataMiss", ""));

            }
            if (Util.IsNullOrEmpty(_Entity.TRANS_DATE))
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_DATE", "DataMiss", ""));

            }
            if (Util.IsNullOrEmpty(_Entity.ODTP_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataMiss", ""));

            }
            // TRANS_DATE and REFX_NO are only checked for presence, never looked up, unlike the
            // four codes below.
            if (Util.IsNullOrEmpty(_Entity.REFX_NO))
            {
                _Entity.Exceptions.Add(new LogisticException("REFX_NO", "DataMiss", ""));

            }

            // Lookups run only for codes that passed the presence check, so an empty code yields
            // DataMiss alone, not DataNotFd as well.
            if (Util.IsNullOrEmpty(_Entity.COMP_CODE) == false)
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZNCOMPTMEntity));
                // Top = 1 because only one matching row is needed; the access condition is added
                // to the same query, so a row it leaves out reports the same DataNotFd as a
                // missing one.
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("COMP_CODE", _Entity.COMP_CODE);
                _DataPermission.TABLE_NAME = "ZNCOMPTM";
                _DataPermission.AccessCondition(objCondition); //data.datauth
                objEntityContainer = this.Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                }
                else
                {
                    ZNCOMPTMEntity objEntity = (ZNCOMPTMEntity)objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        // Replaces the caller's code with the stored one, so the value saved later
                        // is the one held in the master table.
                        _Entity.COMP_CODE = objEntity.COMP_CODE;
                    }
                    else
                    {
                        // A row that comes back but is not Verified is treated the same as no row.
                        _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                    }
                }
            }
            if (Util.IsNullOrEmpty(_Entity.TRANS_CODE) == false)
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(TRANCDMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("TRANS_CODE", _Entity.TRANS_CODE);
                _DataPermission.TABLE_NAME = "TRANCDM";
                _DataPermission.AccessCondition(objCondition); //data.datauth
                objEntityContainer = this.Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataNotFd", _Entity.TRANS_CODE));
                }
                else
                {
                    TRANCDMEntity objEntity = (TRANCDMEntity)objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.TRANS_CODE = objEntity.TRANS_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("TRANS_CODE", "DataNotFd", _Entity.TRANS_CODE));
                    }
                }
            }
            // Warehouse check against WHCDTBM follows the same pattern, taking the stored code on
            // success.
            if (Util.IsNullOrEmpty(_Entity.WH_CODE) == false)
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(WHCDTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("WH_CODE", _Entity.WH_CODE);
                _DataPermission.TABLE_NAME = "WHCDTBM";
                _DataPermission.AccessCondition(objCondition); //data.datauth
                objEntityContainer = this.Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("WH_CODE", "DataNotFd", _Entity.WH_CODE));
                }
                else
                {
                    WHCDTBMEntity objEntity = (WHCDTBMEntity)objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.WH_CODE = objEntity.WH_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("WH_CODE", "DataNotFd", _Entity.WH_CODE));
                    }
                }
            }
            // Order type check against ZUODTPTM; being last, it leaves _DataPermission.TABLE_NAME
            // set to ZUODTPTM whenever ODTP_CODE is present.
            if (Util.IsNullOrEmpty(_Entity.ODTP_CODE) == false)
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZUODTPTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ODTP_CODE", _Entity.ODTP_CODE);
                _DataPermission.TABLE_NAME = "ZUODTPTM";
                _DataPermission.AccessCondition(objCondition); //data.datauth
                objEntityContainer = this.Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
                }
                else
                {
                    ZUODTPTMEntity objEntity = (ZUODTPTMEntity)objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.ODTP_CODE = objEntity.ODTP_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
                    }
                }
            }
            // Any activity other than ADDNEW needs an existing header that is not yet posted
            // ("C"); AddNew sets ADDNEW and so skips this, while Update and any caller leaving
            // another code get it. These failures throw, aborting the caller.
            if (_Entity.ATVT_CODE != "ADDNEW")
            {
                CriteriaRetrieve objRetrieve = new CriteriaRetrieve(typeof(ADJHDTMEntity));
                objCondition = objRetrieve.NewCondition();
                objCondition.Equals("ADJ_NO", _Entity.ADJ_NO);
                // This lookup carries no data-permission condition, so it tests existence among
                // all headers.
                EntityObject objEntity = this.Trans.RetrieveEntity(objRetrieve);
                if (objEntity != null)
                {
                    ADJHDTMEntity objHeader = (ADJHDTMEntity)objEntity;
                    if (objHeader.ODTP_STATUS == "C")
                    {
                        throw new LogisticException("ADJ_NO", "Posted", _Entity.ADJ_NO);
                    }
                }
                else
                {
                    throw new LogisticException("ADJ_NO", "DataNotFd", _Entity.ADJ_NO);
                }

            }


            return _Entity;

        }

        /// <summary>
        /// Verifies each entity in order into a new list; entities are changed in place, so the
        /// output holds the same references. A throw from the header check stops the loop with the
        /// earlier entities already modified.
        /// </summary>
        public List<UID08021AE> Verify(List<UID08021AE> _Entitys)
        {
            List<UID08021AE> objOutputContainer = new List<UID08021AE>();
            foreach (UID08021AE objEntity in _Entitys)
            {
                objOutputContainer.Add(Verify(objEntity));
            }
            return objOutputContainer;
        }

        /// <summary>
        /// Fills each header field from objDefault, passing the current value, then, when a
        /// transaction code is known and found, takes ODTP_CODE and WH_CODE from that transaction
        /// code's record. That second step overrides whatever the defaults or the caller set for
        /// those two fields; an unknown or unverified code leaves them as they were.
        /// </summary>
        public UID08021AE Default(UID08021AE _Entity)
        {
            _Entity.ADJ_NO = objDefault.getDefault("ADJ_NO", _Entity.ADJ_NO);
            _Entity.COMP_CODE = objDefault.getDefault("COMP_CODE", _Entity.COMP_CODE);
            _Entity.ODTP_STATUS = objDefault.getDefault("ODTP_STATUS", _Entity.ODTP_STATUS);
            _Entity.TRANS_CODE = objDefault.getDefault("TRANS_CODE", _Entity.TRANS_CODE);
            _Entity.WH_CODE = objDefault.getDefault("WH_CODE", _Entity.WH_CODE);
            _Entity.TRANS_DATE = objDefault.getDefault("TRANS_DATE", _Entity.TRANS_DATE);
            _Entity.ODTP_CODE = objDefault.getDefault("ODTP_CODE", _Entity.ODTP_CODE);
            _Entity.REFX_NO = objDefault.getDefault("REFX_NO", _Entity.REFX_NO);
            _Entity.ADJ_ODTP_RMKS = objDefault.getDefault("ADJ_ODTP_RMKS", _Entity.ADJ_ODTP_RMKS);

            ZZTrace.Debug(ZFILE_NAME, "_Entity.TRANS_CODE=" + _Entity.TRANS_CODE);

            // E.g. TRANS_CODE resolves to a TRANCDM row with TRANS_ODTP_CODE X and WH_CODE W: the
            // entity ends with ODTP_CODE X and WH_CODE W even if the caller sent other values.
            if (Util.IsNullOrEmpty(_Entity.TRANS_CODE) == false)
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(TRANCDMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("TRANS_CODE", _Entity.TRANS_CODE);
                _DataPermission.TABLE_NAME = "TRANCDM";
                _DataPermission.AccessCondition(objCondition); //data.datauth
                objEntityContainer = this.Trans.RetrieveEntitys(objRetrieveEntity);

                ZZTrace.Debug(ZFILE_NAME, "TRANCDM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    TRANCDMEntity objEntity = (TRANCDMEntity)objEntityContainer[0];
                    if (objEntity.Verified)
                    {
                        _Entity.TRANS_CODE = objEntity.TRANS_CODE;
                        _Entity.ODTP_CODE = objEntity.TRANS_ODTP_CODE;
                        _Entity.WH_CODE = objEntity.WH_CODE;

                    }
                }
            }
            return _Entity;
           
        }
        /// <summary>
        /// Defaults each entity in order; the returned list holds the same, now modified,
        /// references.
        /// </summary>
        public List<UID08021AE> Default(List<UID08021AE> _Entitys)
        {
            List<UID08021AE> objOutputContainer = new List<UID08021AE>();
            foreach (UID08021AE objEntity in _Entitys)
            {
               objOutputContainer.Add(Default(objEntity));
            }
            return objOutputContainer;
        }

         


        /// <summary>
        /// Builds a grid for the search screen from the stored query QID08021A, filtered by up to
        /// three column/value pairs from the event data (T1/V1 to T3/V3), and returns it in
        /// _Entity.Wxf. Each grid row also gets PK_DATA, a key string built from the row's
        /// primary-key columns. Without the ACCESS right the entity comes back with NotAccessRight
        /// and no grid.
        /// </summary>
        public UID08021AE Search(XEventArgs objEventArgs, UID08021AE _Entity)
        {
            //permission
            if (!_DocsPermission.AccessRight("UID08021A", base.ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID08021A", "NotAccessRight", ""));
                return _Entity;
             
            }
            ZZSQLStatement objSQL = new ZZSQLStatement();
            objSQL.Trans = this.Trans;
            objSQL.UID_CODE = "UID08021A";
            objSQL.ZZLiveBlock = this.ZZLiveBlock;
            objSQL.Restrict = objEventArgs.Top + 1;
            objSQL.Process("QID08021A");
            ZZQLite objZZQLite = objSQL.oZZQLite;

            // Each pair is added with an empty first argument; all six keys are read from the
            // event data directly.
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);

            objZZQLite.Make();


            QueryRows objRows = new QueryRows(this.Trans);
            objRows.CommandText = objZZQLite.SQLStatement;
            objRows.Top = 10;
            objRows.Open();
            Wxf objWxf = new Wxf();
            objWxf.XDeclareStart();
            ZZCOLUMN oZZCOLUMN = new ZZCOLUMN();
            oZZCOLUMN.Trans = this.Trans;

            // Grid columns are declared from the query's attribute mappings before any row is
            // added, in the same order the loop below reads them.
            foreach (AttributeMapping objMapping in objZZQLite.AttributeMappings)
            {
                objWxf.XDeclare(objMapping);
            }
            objWxf.XDeclareFinal();


            string strPkData;
            object objData;
            int i;

            // The for header's iterator stores the key, commits the grid row and advances the
            // reader after every pass, so each source row becomes one grid row.
            for (; objRows.EOF == false; objWxf.PK_DATA = strPkData, objWxf.Update(), objRows.MoveNext())
            {
                strPkData = string.Empty;
                objWxf.AddNew();
                i = 0;
                foreach (AttributeMapping objMapping in objZZQLite.AttributeMappings)
                {
                    // Values are read by position, so the i-th mapping must match the i-th column
                    // of the generated SQL.
                    objData = objRows[i];
                    objWxf[objMapping.Name] = objData;
                    // ZZCOLUMN is re-read for every cell to learn whether this table column
                    // belongs to the primary key.
                    oZZCOLUMN.getDefault(objMapping.TableName, objMapping.ColumnName);
                    if (oZZCOLUMN.PK_COLUMN_BIT)
                    {
                        if (strPkData != string.Empty) strPkData += '|';
                        // Each key part is the encoder's output for "column=value", joined by '|';
                        // keys ADJ_NO=A1 and LINE=2 give encoded("ADJ_NO=A1")|encoded("LINE=2").
                        strPkData += Framework.Util.ZZGeneral.Base64Encoder(objMapping.ColumnName + '=' + objData);
                    }
                    i++;
                }
            }
            objRows.Close();


            _Entity.Wxf = objWxf;

            return _Entity;

        }

        /// <summary>
        /// Loads one adjustment header for the screen's navigation actions, chosen by
        /// objEventArgs.UDEF_CODE, and copies it with its audit and security fields into _Entity.
        /// Each action pairs a condition on ADJ_NO with an ORDER BY so that the wanted record comes
        /// first, and only the first returned row is used. An empty result is reported per action
        /// through Exceptions rather than thrown.
        /// </summary>
        public UID08021AE Retrieves(XEventArgs objEventArgs, UID08021AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID08021A", base.ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID08021A", "NotAccessRight", ""));
                return _Entity;
            }
            List<UID08021AE> objOutputContainer = new List<UID08021AE>();
            CriteriaRetrieve objRetrieve = new CriteriaRetrieve(typeof(ADJHDTMEntity));
            objRetrieve.Top = objEventArgs.Top;
            objCondition = objRetrieve.NewCondition();
            // bolAsc flips every ORDER BY and comparison below, so FIRST and LAST swap which end
            // they return when it is false.
            bool bolAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");

            string fieldName;
            string fieldValue;
            string fieldParam;
            Condition objConditionExpression;

            switch (objEventArgs.UDEF_CODE)
            {
                case "FIRST":
                    objRetrieve.OrderBy("ADJ_NO", bolAsc);
                    break;
                case "LAST":
                    objRetrieve.OrderBy("ADJ_NO", !bolAsc);
                    break;
                // NEXT starts after P_DATA when the screen passes it, else after the current
                // ADJ_NO; ascending with keys A1, A2, A3 and current A2 queries ADJ_NO > A2
                // ordered ascending, giving A3.
                case "NEXT":
                    if (_Entity.P_DATA == string.Empty)
                    {
                        if (bolAsc)
                        {
                            objCondition.GreaterThan("ADJ_NO", _Entity.ADJ_NO);
                        }
                        else
                        {
                            objCondition.LessThan("ADJ_NO", _Entity.ADJ_NO);
                        }
                    }
                    else
                    {
                        if (bolAsc)
                        {
                            objCondition.GreaterThan("ADJ_NO", _Entity.P_DATA);
                        }
                        else
                        {
                            objCondition.LessThan("ADJ_NO", _Entity.P_DATA);
                        }
                    }
                    objRetrieve.OrderBy("ADJ_NO", bolAsc);
                    break;
                // PREV takes keys before the current one and sorts them the opposite way so the
                // nearest comes first: ascending with current A2 gives ADJ_NO < A2 ordered
                // descending, so A1. It does not look at P_DATA.
                case "PREV":
                    if (bolAsc)
                    {
                        objCondition.LessThan("ADJ_NO", _Entity.ADJ_NO);
                        objRetrieve.OrderBy("ADJ_NO", !bolAsc);
                    }
                    else
                    {
                        objCondition.GreaterThan("ADJ_NO", _Entity.ADJ_NO);
                        objRetrieve.OrderBy("ADJ_NO", !bolAsc);
                    }
                    break;
                case "CANCEL":
                    objRetrieve.OrderBy("ADJ_NO", bolAsc);
                    break;
                // LOOKUP applies LOOKUP_DATA to every column named in the semicolon-separated
                // LOOKUP_COLUMN_NAME.
                case "LOOKUP":
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);

                    fieldName = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    fieldValue = objEventArgs.Data["LOOKUP_DATA"];
                    // A ';' is appended before splitting, so "COL1;COL2" yields COL1, COL2 and a
                    // trailing empty string, and the loop calls Expression for all three.
                    fieldName = fieldName + ';';
                    string[] fieldNames = fieldName.Split(';');
                    for (int n = 0; n < fieldNames.Length; n++)
                    {
                        fieldParam = fieldNames[n];
                        // With more than one event-data entry each column gets its own
                        // sub-condition from NewCondition; otherwise the expression goes straight
                        // onto the main condition.
                        if (objEventArgs.Data.Count > 1)
                        {
                            objConditionExpression = objCondition.NewCondition();
                            objConditionExpression.Expression(fieldParam, fieldValue);
                        }
                        else
                        {
                            objCondition.Expression(fieldParam, fieldValue);
                        }
                    }
                    objRetrieve.OrderBy("ADJ_NO", bolAsc);
                    break;
                case "ACTIVETAB":
                    // ACTIVETAB and the default case pin the current ADJ_NO when one is given,
                    // otherwise take the first record in sort order.
                    if (_Entity.ADJ_NO != string.Empty) objCondition.Equals("ADJ_NO", _Entity.ADJ_NO);
                    objRetrieve.OrderBy("ADJ_NO", bolAsc);
                    break;
                default:
                    if (_Entity.ADJ_NO != string.Empty) objCondition.Equals("ADJ_NO", _Entity.ADJ_NO);
                    objRetrieve.OrderBy("ADJ_NO", bolAsc);
                    break;
            }
            // The data-permission filter is added for every action, using whatever TABLE_NAME the
            // helper was last given.
            _DataPermission.AccessCondition(objCondition); //data.datauth
            List<ADJHDTMEntity> objEntitys = Trans.RetrieveEntitys<ADJHDTMEntity>(objRetrieve);
            ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objEntitys.Count);
            // Empty results: NEXT gives DataEOF, PREV DataBOF, FIRST and LAST DataBlank, LOOKUP
            // and ACTIVETAB return the entity unchanged, CANCEL only marks it Verified, and any
            // other code returns it untouched.
            if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                _Entity.Exceptions.Add(new LogisticException("ADJ_NO", "DataEOF", "DataEOF"));
                return _Entity;
            }
            else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException("ADJ_NO", "DataBOF", "DataBOF"));
                return _Entity;
            }
            else if (objEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException("ADJ_NO", "DataBlank", "DataBlank"));
                return _Entity;
            }
            else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            {
            }
            else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            {
            }
            else if (objEntitys.Count == 0)
            {
                if (objEventArgs.UDEF_CODE == "CANCEL")
                {
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
            }

            else
            {
                // Only the first row is used; the ORDER BY above puts the wanted record there.
                ADJHDTMEntity objEntity = objEntitys[0];
                ZZTrace.IXLELIN_DEBUG_LOG = true;
                _Entity.ADJ_NO = objEntity.ADJ_NO;
                _Entity.COMP_CODE = objEntity.COMP_CODE;
                _Entity.ODTP_STATUS = objEntity.ODTP_STATUS;
                _Entity.TRANS_CODE = objEntity.TRANS_CODE;
                _Entity.WH_CODE = objEntity.WH_CODE;
                _Entity.TRANS_DATE = objEntity.TRANS_DATE;
                _Entity.ODTP_CODE = objEntity.ODTP_CODE;
                _Entity.REFX_NO = objEntity.REFX_NO;
                _Entity.ADJ_ODTP_RMKS = objEntity.ADJ_ODTP_RMKS;
                // Audit dates go through _Convert so the screen receives strings; users and
                // security codes are copied as stored.
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
                _Entity.UZADD_USER = objEntity.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = objEntity.ZCHG_USER;
                _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;
                _Entity.DATA_STATUS_CODE = "Verified";
            }
            return _Entity;
        }

        /// <summary>
        /// Creates a new header: checks the ADDNEW right, verifies with ATVT_CODE ADDNEW so no
        /// existing header is required, takes the next number from the key library, stamps audit
        /// and security fields and saves with status Draft. Any Verify error returns before a
        /// number is drawn.
        /// </summary>
        public UID08021AE AddNew(UID08021AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID08021A", base.ZZLOGON_ID, "ADDNEW"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID08021A", "NotAddnewRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "ADDNEW";
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0) return _Entity;

            ADJHDTMEntity objHeader = new ADJHDTMEntity();
            // The key library issues ORD_NO from the verified COMP_CODE and ODTP_CODE under class
            // ADJ; whatever ADJ_NO the caller sent is discarded.
            ZZHDKeyLib objKeyLib = new ZZHDKeyLib();
            objKeyLib.Trans = base.Trans;
            objKeyLib.COMP_CODE = _Entity.COMP_CODE;
            objKeyLib.ODTP_CODE = _Entity.ODTP_CODE;
            objKeyLib.ODTP_CLASS_CODE = "ADJ";
            objKeyLib.Process();
            _Entity.ADJ_NO = objKeyLib.ORD_NO; //order file out no lead from the key file.
            objHeader.ADJ_NO = _Entity.ADJ_NO;
            // Loading by the new key detects a number already in use, which returns DataExist
            // without saving.
            base.Trans.RetrieveEntity(objHeader);
            if (objHeader.Verified)
            {
                _Entity.Exceptions.Add(new LogisticException("ADJ_NO", "DataExist", _Entity.ADJ_NO));
                return _Entity;
            }

            objHeader.ZADD_DATE = DateTime.Now;
            objHeader.ZADD_USER = base.ZZLOGON_ID;
            _DataPermission.TABLE_NAME = "ADJHDTM";
            // TABLE_NAME is set back to ADJHDTM here since Verify's lookups switched it; the six
            // security codes and the right level stamped on the row come from this result.
            _DataPermission.DataAccessRight();
            objHeader.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            objHeader.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            objHeader.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            objHeader.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            objHeader.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            objHeader.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            objHeader.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
            // Audit and security values are echoed to the entity before saving; ZCHG_DATE and
            // ZCHG_USER carry whatever a new header holds, as nothing sets them here.
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(objHeader.ZADD_DATE);
            _Entity.UZADD_USER = objHeader.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objHeader.ZCHG_DATE);
            _Entity.UZCHG_USER = objHeader.ZCHG_USER;
            _Entity.USECURITY_CODE1 = objHeader.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = objHeader.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = objHeader.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = objHeader.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = objHeader.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = objHeader.ZSECURITY_CODE6;


            objHeader.ADJ_NO = _Entity.ADJ_NO;
            objHeader.COMP_CODE = _Entity.COMP_CODE;
            objHeader.ODTP_STATUS = _Entity.ODTP_STATUS;
            objHeader.TRANS_CODE = _Entity.TRANS_CODE;
            objHeader.WH_CODE = _Entity.WH_CODE;
            objHeader.TRANS_DATE = _Entity.TRANS_DATE;
            objHeader.ODTP_CODE = _Entity.ODTP_CODE;
            objHeader.REFX_NO = _Entity.REFX_NO;
            objHeader.ADJ_ODTP_RMKS = _Entity.ADJ_ODTP_RMKS;
            // Status is forced to Draft after the copy above, so any ODTP_STATUS from the caller
            // or from Default is replaced.
            _Entity.ODTP_STATUS = "Draft";
            objHeader.ODTP_STATUS = _Entity.ODTP_STATUS;
            base.Trans.SaveChanges(objHeader);

            _Entity.DATA_STATUS_CODE = "Verified";
            return _Entity;
        }

        /// <summary>
        /// Saves caller changes onto an existing, unposted header. It checks the UPDATE right,
        /// confirms the header exists and is not "C" (throwing otherwise), runs Verify, then
        /// reloads the header under the update permission filter and copies the editable fields
        /// onto it. ODTP_STATUS flows the other way: the stored status is copied to the entity, so
        /// a caller cannot change it here.
        /// </summary>
        public UID08021AE Update(UID08021AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID08021A", base.ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID08021A", "NotUpdateRight", ""));
                return _Entity;
            }
            // With ATVT_CODE set to UPDATE, the existence check below always runs, and Verify
            // repeats it.
            _Entity.ATVT_CODE = "UPDATE";

            if (_Entity.ATVT_CODE != "ADDNEW")
            {
                CriteriaRetrieve objRetrieve = new CriteriaRetrieve(typeof(ADJHDTMEntity));
                objCondition = objRetrieve.NewCondition();
                objCondition.Equals("ADJ_NO", _Entity.ADJ_NO);
                EntityObject objEntity = this.Trans.RetrieveEntity(objRetrieve);
                if (objEntity != null)
                {
                    ADJHDTMEntity objHeader = (ADJHDTMEntity)objEntity;
                    if (objHeader.ODTP_STATUS == "C")
                    {
                        throw new LogisticException("ADJ_NO", "Posted", _Entity.ADJ_NO);
                    }
                }
                else
                {
                    throw new LogisticException("ADJ_NO", "DataNotFd", _Entity.ADJ_NO);
                }

            }
            
            // An empty key adds DataMiss without returning; the lookup above has already thrown
            // DataNotFd unless a header with an empty ADJ_NO exists, and the Exceptions test after
            // Verify stops the save.
            if (_Entity.ADJ_NO == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ADJ_NO", "DataMiss",""));
             }

            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0) return _Entity;


            objRetrieveEntity = new CriteriaRetrieve(typeof(ADJHDTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("ADJ_NO", _Entity.ADJ_NO);
            _DataPermission.TABLE_NAME = "ADJHDTM";
            // The reload goes through UpdateCondition; if the filtered query returns nothing,
            // DataNotFd with an empty value is added and nothing is saved.
            _DataPermission.UpdateCondition(objCondition); //data.datauth
            EntityObject objTempEntity = this.Trans.RetrieveEntity(objRetrieveEntity);
            if (objTempEntity != null)
            {
                ADJHDTMEntity objHeaderEntity = (ADJHDTMEntity)objTempEntity;
                if (objHeaderEntity.Verified)
                {
                    objHeaderEntity.ZCHG_DATE = DateTime.Now;
                    objHeaderEntity.ZCHG_USER = base.ZZLOGON_ID;

                    objHeaderEntity.ADJ_NO = _Entity.ADJ_NO;
                    objHeaderEntity.COMP_CODE = _Entity.COMP_CODE;
                    _Entity.ODTP_STATUS = objHeaderEntity.ODTP_STATUS;
                    objHeaderEntity.TRANS_CODE = _Entity.TRANS_CODE;
                    objHeaderEntity.WH_CODE = _Entity.WH_CODE;
                    objHeaderEntity.TRANS_DATE = _Entity.TRANS_DATE;
                    objHeaderEntity.ODTP_CODE = _Entity.ODTP_CODE;
                    objHeaderEntity.REFX_NO = _Entity.REFX_NO;
                    objHeaderEntity.ADJ_ODTP_RMKS = _Entity.ADJ_ODTP_RMKS;

                    // Audit fields are read back after SaveChanges so the entity shows the new
                    // ZCHG values.
                    base.Trans.SaveChanges(objHeaderEntity);
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(objHeaderEntity.ZADD_DATE);
                    _Entity.UZADD_USER = objHeaderEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objHeaderEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = objHeaderEntity.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = objHeaderEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = objHeaderEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = objHeaderEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = objHeaderEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = objHeaderEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = objHeaderEntity.ZSECURITY_CODE6;
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("ADJ_NO", "DataNotFd", ""));
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ADJ_NO", "DataNotFd", ""));
            }
            return _Entity;
        }

        /// <summary>
        /// Deletes an unposted header and then every ADJDTLM detail line with the same ADJ_NO. A
        /// missing key returns DataMiss; a missing or posted header throws from the first lookup;
        /// the second lookup applies the delete permission filter and reports DataNotFd if nothing
        /// comes back.
        /// </summary>
        public UID08021AE Delete(UID08021AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID08021A", base.ZZLOGON_ID, "DELETE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID08021A", "NotDeleteRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "DELETE";

            if (_Entity.ADJ_NO == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ADJ_NO", "DataMiss", ""));
                return _Entity;
            }


            if (_Entity.ATVT_CODE != "ADDNEW")
            {
                CriteriaRetrieve objRetrieve = new CriteriaRetrieve(typeof(ADJHDTMEntity));
                objCondition = objRetrieve.NewCondition();
                objCondition.Equals("ADJ_NO", _Entity.ADJ_NO);
                EntityObject objEntity = this.Trans.RetrieveEntity(objRetrieve);
                if (objEntity != null)
                {
                    ADJHDTMEntity objHeader = (ADJHDTMEntity)objEntity;
                    if (objHeader.ODTP_STATUS == "C")
                    {
                        throw new LogisticException("ADJ_NO", "Posted", _Entity.ADJ_NO);
                    }
                }
                else
                {
                    throw new LogisticException("ADJ_NO", "DataNotFd", _Entity.ADJ_NO);
                }

            }

            objRetrieveEntity = new CriteriaRetrieve(typeof(ADJHDTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("ADJ_NO", _Entity.ADJ_NO);
            // TABLE_NAME is not set in this method, so the filter uses the value left by the last
            // call that set it.
            _DataPermission.DeleteCondition(objCondition); //data.datauth
            EntityObject objTempEntity = this.Trans.RetrieveEntity(objRetrieveEntity);
            if (objTempEntity != null)
            {
                if (objTempEntity.Verified)
                {
                    // The header is removed before its details; both deletes go through the same
                    // transaction object.
                    base.Trans.DeleteEntity(objTempEntity);

                    //delete ADJDTLMdetail
                    CriteriaRetrieve objRetrieveDetail = new CriteriaRetrieve(typeof(ADJDTLMEntity));
                    objCondition = objRetrieveDetail.NewCondition();
                    objCondition.Equals("ADJ_NO", _Entity.ADJ_NO);

                    // The detail query has no permission filter, so every line of the adjustment
                    // is removed; this local list hides the shared field of the same name.
                    List<EntityObject> objEntityContainer = this.Trans.RetrieveEntitys(objRetrieveDetail);
                    for (int i = 0; i < objEntityContainer.Count; i++)
                    {
                        ADJDTLMEntity objEntity = (ADJDTLMEntity)objEntityContainer[i];
                        base.Trans.DeleteEntity(objEntity);
                    }
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("ADJ_NO", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ADJ_NO", "DataNotFd", ""));
            }
            return _Entity;
        }

        /// <summary>
        /// Posts an adjustment: with the UPDATE right and a non-empty key, loads the header under
        /// the update filter, refuses one already "C", sets it to "C" and saves, then passes every
        /// detail line to ZZTRANTBM. Failures here throw instead of filling Exceptions. The header
        /// is saved before any detail is processed, so a throw inside the loop comes after that
        /// save.
        /// </summary>
        public UID08021AE UserDefine(XEventArgs cMethod, UID08021AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID08021A", base.ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID08021A", "NotUpdateRight", ""));
                return _Entity;
            }
            if (_Entity.ADJ_NO == "")
            {
                throw new LogisticException("ADJ_NO", "DataMiss", "");
            }

            CriteriaRetrieve objRetrieve = new CriteriaRetrieve(typeof(ADJHDTMEntity));
            objRetrieve.Top = 1;
            // This local condition hides the shared field, and every later assignment in this
            // method changes only the local.
            Condition objCondition = objRetrieve.NewCondition();
            objCondition.Equals("ADJ_NO", _Entity.ADJ_NO);
            _DataPermission.TABLE_NAME = "ADJHDTM";
            _DataPermission.UpdateCondition(objCondition); //data.datauth
            List<EntityObject> objEntityContainer = this.Trans.RetrieveEntitys(objRetrieve);


            if (objEntityContainer == null || objEntityContainer.Count == 0)
            {
                throw new LogisticException("ADJ_NO", "DataNotFd", _Entity.ADJ_NO);
            }
            ADJHDTMEntity objHeader = (ADJHDTMEntity)objEntityContainer[0];
            if (objHeader.ODTP_STATUS == "C")
            {
                throw new LogisticException("ADJ_NO", "Posted", _Entity.ADJ_NO);
            }

            objHeader.ODTP_STATUS = "C";
            this.Trans.SaveChanges(objHeader);
            _Entity.ODTP_STATUS = objHeader.ODTP_STATUS;



            CriteriaRetrieve objRetrieveUD = new CriteriaRetrieve(typeof(ADJDTLMEntity));
            objCondition = objRetrieveUD.NewCondition();
            objCondition.Equals("ADJ_NO", _Entity.ADJ_NO);
            
            List<EntityObject> objEntityContainerUD = this.Trans.RetrieveEntitys(objRetrieveUD);



            ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....11");

            for (int i = 0; i < objEntityContainerUD.Count; i++)
            {
                ADJDTLMEntity objDetail = (ADJDTLMEntity)objEntityContainerUD[i];

                ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....2");

                ZZTrace.Debug(ZFILE_NAME, objDetail.ADJ_DT);


                // The transaction code is the header's, so each pass looks up the same TRANCDM
                // row; a missing row throws DataNotFd.
                CriteriaRetrieve objRetrieveTransactionCode = new CriteriaRetrieve(typeof(TRANCDMEntity));
                objCondition = objRetrieveTransactionCode.NewCondition();
                objCondition.Equals("TRANS_CODE", objHeader.TRANS_CODE);

                EntityObject objTransEntity = this.Trans.RetrieveEntity(objRetrieveTransactionCode);

                TRANCDMEntity objTransactionCode;

                if (objTransEntity != null)
                {
                    objTransactionCode = (TRANCDMEntity)objTransEntity;
                }
                else
                {
                    throw new LogisticException("TRANS_CODE", "DataNotFd", objHeader.TRANS_CODE);
                }

                // Code, date and warehouse come from the header; the detail supplies quantities,
                // price, item, reference and user fields, with ADJ_NO as batch number and ADJ_DT
                // as batch date.
                ZZTRANTBM objTransaction = new ZZTRANTBM();
                objTransaction.TRANS_CODE = objHeader.TRANS_CODE;
                objTransaction.TRANS_DATE = objHeader.TRANS_DATE;
                objTransaction.WH_CODE = objHeader.WH_CODE;
                
                objTransaction.ZZLOGON_ID = base.ZZLOGON_ID;
                objTransaction.ZZLiveBlock = base.ZZLiveBlock;
                objTransaction.UID_CODE = ZFILE_NAME;
                objTransaction.TRANS_TP_CODE = "ADJ";
                objTransaction.Trans = base.Trans;
                // detail information.
                objTransaction.BAT_DT = objDetail.ADJ_DT;
                objTransaction.BAT_NO = objDetail.ADJ_NO;
                objTransaction.TRANS_QTY = objDetail.TRANS_QTY;
                objTransaction.TRANS_QTY2 = objDetail.TRANS_QTY2;
                objTransaction.UNIT_PRICE = objDetail.UNIT_PRICE;
                objTransaction.REFX_NO = objDetail.REFX_NO;
                objTransaction.TRANS_UDFX1 = objDetail.TRANS_UDFX1;
                objTransaction.TRANS_UDFX2 = objDetail.TRANS_UDFX2;
                objTransaction.TRANS_UDFX3 = objDetail.TRANS_UDFX3;
                objTransaction.TRANS_UDFX4 = objDetail.TRANS_UDFX4;
                objTransaction.TRANS_UDFX5 = objDetail.TRANS_UDFX5;
                objTransaction.TRANS_UDFX6 = objDetail.TRANS_UDFX6;
                objTransaction.ITEM_NO = objDetail.ITEM_NO;

                ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....A");
                ZZTrace.Debug(ZFILE_NAME, objTransactionCode.TRANS_TP_CODE);

                // SIGN_CODE "D" calls IncreaseTransaction; any other value, empty included, calls
                // DecreaseTransaction.
                if (objTransactionCode.SIGN_CODE == "D")
                {
                    objTransaction.IncreaseTransaction();
                }
                else
                {
                    objTransaction.DecreaseTransaction();
                }


                ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....B");

            }
            ZZTrace.Debug(ZFILE_NAME, "UID08021A_POSTED.....");
            return _Entity;
        }

    }
}
