/*
 * Drives one page for adjustment header records (ADJHDTM) across a request, moving the entity
 * between the view object `_UID08021AV` and the model object `_UID08021AM`. OnInit copies the
 * connection name, event arguments and status from the view, and Render pulls values back out of
 * it before drawing. Process opens a writable StreamContext and shares it with the model before
 * calling base.Process; the handlers commit on that `Trans`, so they depend on Process having
 * opened it and on its `finally` closing it. Each handler passes the view's entity to the model
 * and commits only when no exceptions come back. Only then is the result copied into the view, and
 * every handler ends by publishing the model's exception list to the view.
 */
using System;
using Dot.StreamObject;
using System.Web;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
  /// <summary>
  /// Adjust Inventory
  /// </summary>
  public class UID08021AUI : BaseAction
  {
    /// <summary>
    /// Source tag passed as the first argument of every ZZTrace call in this class.
    /// </summary>
    private const string ZFILE_NAME = "UID08021AC"; // -------- FILE NAME --------- //
    private const string IXLELIN_EDITION = "MIN";
    /// <summary>
    /// A single instance is kept for the life of this object, so values such as Events and Sender
    /// set by OnUserDef stay on it for any later OnRetrieve call.
    /// </summary>
    private XEventArgs _XEventArgs = new XEventArgs();
    private UID08021AM _UID08021AM = new UID08021AM();
    private WebLookup objWebLookup = new WebLookup();
    private WebOption objWebOption = new WebOption();
    private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
    private Ixlelin.Framework.ZZCaptions _Captions = new Ixlelin.Framework.ZZCaptions();
    private UID08021AV _UID08021AV = new UID08021AV();

    /// <summary>
    /// OnRetrieve
    /// </summary>
    /// <param name="cDefined_Code">cDefined_Code</param>
    public override void OnRetrieve(string cDefined_Code)
    {
      this._XEventArgs.UDEF_CODE = cDefined_Code;
      UID08021AE entity = this._UID08021AV.Entity;
      string zzWebOption;
      Spliter spliter;

      // LOOKUP has three cases: a specific column name in ZZWebOption, the marker
      // "ZZLOOKUP_ANY_COLUMN", or an empty option.
      if (cDefined_Code == "LOOKUP")
      {
        if (this._UID08021AV.ZZWebOption != "")
        {
          if (this._UID08021AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
          {
            this._XEventArgs.Data["LOOKUP_DATA"] = this._UID08021AV.ZZLookup;
            this._XEventArgs.Data["LOOKUP_COLUMN_NAME"] = this._UID08021AV.ZZWebOption;

            // Saving the lookup text and column in ZZPanels under "UID08021A" lets the ACTIVETAB
            // branch restore them on a later request.
            this._UID08021AV.ZZPanels["UID08021A", "lookup"] = this._UID08021AV.ZZLookup;
            this._UID08021AV.ZZPanels["UID08021A", "column"] = this._UID08021AV.ZZWebOption;
          }
          else
          {
            // Builds a semicolon-prefixed list of the eight string columns, e.g.
            // ";ADJHDTM.ADJ_NO;ADJHDTM.COMP_CODE;...". TRANS_DATE is not in it.
            zzWebOption = "";
            zzWebOption += ";ADJHDTM.ADJ_NO";
            zzWebOption += ";ADJHDTM.COMP_CODE";
            zzWebOption += ";ADJHDTM.ODTP_STATUS";
            zzWebOption += ";ADJHDTM.TRANS_CODE";
            zzWebOption += ";ADJHDTM.WH_CODE";
            zzWebOption += ";ADJHDTM.ODTP_CODE";
            zzWebOption += ";ADJHDTM.REFX_NO";
            zzWebOption += ";ADJHDTM.ADJ_ODTP_RMKS";

            this._XEventArgs.Data["LOOKUP_DATA"] = this._UID08021AV.ZZLookup;
            this._XEventArgs.Data["LOOKUP_COLUMN_NAME"] = zzWebOption;

            this._UID08021AV.ZZPanels["UID08021A", "lookup"] = this._UID08021AV.ZZLookup;
            // The panel keeps the marker, not the built list, so a restored ACTIVETAB request
            // comes back through the marker case and rebuilds the list.
            this._UID08021AV.ZZPanels["UID08021A", "column"] = "ZZLOOKUP_ANY_COLUMN";
          }
        }
        else
        {
          this._XEventArgs.Data["LOOKUP_DATA"] = this._UID08021AV.ZZLookup;
          // An empty option searches ADJ_NO. The panel then stores the empty option, so a restored
          // request again falls into this ADJ_NO case.
          this._XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "ADJ_NO";

          this._UID08021AV.ZZPanels["UID08021A", "lookup"] = this._UID08021AV.ZZLookup;
          this._UID08021AV.ZZPanels["UID08021A", "column"] = this._UID08021AV.ZZWebOption;
        }
      }
      else if (cDefined_Code == "PICKUP")
      {
        // PICKUP reads ZZEventOpts as '|'-separated key=value pairs with Base64 decoding enabled.
        // Only the ADJ_NO key is used, and it becomes the key for the retrieval below.
        spliter = new Spliter(this._UID08021AV.ZZEventOpts);

        spliter.Separator = '|';
        spliter.Separatorb = '=';
        spliter.DecodeBase64 = true;

        spliter.Split();

        entity.ADJ_NO = spliter["ADJ_NO"];
      }
      else if (cDefined_Code == "ACTIVETAB")
      {
        // Restores the lookup, column, stage and view status saved in ZZPanels, then takes ADJ_NO
        // from the panel's "XADJ_NO" entry.
        this._UID08021AV.ZZLookup = _UID08021AV.ZZPanels["UID08021A", "lookup"];
        this._UID08021AV.ZZWebOption = _UID08021AV.ZZPanels["UID08021A", "column"];
        this._UID08021AV.ZZEventStage = _UID08021AV.ZZPanels["UID08021A", "stage"];
        this.oWebWxfPanel.VIEW_STATUS = this._UID08021AV.ZZPanels.getVContexts("UID08021A", "view_status");

        entity.ADJ_NO = this._UID08021AV.ZZPanels["UID08021A", "XADJ_NO"];
      }

      ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");

      // This runs for every code, including "NEXT" from OnDelete, which matches no branch above
      // and so retrieves with the view's entity unchanged.
      UID08021AE _UID08021AE = this._UID08021AM.Retrieves(_XEventArgs, entity);

      ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID08021AE.DATA_STATUS_CODE);

      foreach (LogisticException objException in _UID08021AE.Exceptions)
      {
        ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objException.Name + " - " + objException.Logistic + " - " + objException.Refx);
      }

      ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID08021AE.Exceptions.Count);
      ZZTrace.Debug(ZFILE_NAME, _UID08021AE.ADJ_NO);

      // In both branches the view takes the result only when DATA_STATUS_CODE is "Verified".
      // Otherwise it keeps its previous entity, and the entity's default status is "Unproven".
      if (cDefined_Code == "LOOKUP")
      {
        if (_UID08021AE.DATA_STATUS_CODE == "Verified")
        {
          this._UID08021AV.Entity = _UID08021AE;
          this._UID08021AV.ZZVIEW_STATUS_CODE = this._UID08021AV.ZZEventStatus;
          this._UID08021AV.ZZVIEW_STAGEU_CODE = this._UID08021AV.ZZEventStage;
        }
      }
      else
      {
          if (_UID08021AE.DATA_STATUS_CODE == "Verified")
          {
            this._UID08021AV.Entity = _UID08021AE;
            this._UID08021AV.ZZVIEW_STATUS_CODE = this._UID08021AV.ZZEventStatus;
            this._UID08021AV.ZZVIEW_STAGEU_CODE = this._UID08021AV.ZZEventStage;
          }
      }

      // Exceptions are published whether or not the result was verified, so a failed lookup still
      // shows its errors.
      this._UID08021AV.Exceptions = _UID08021AE.Exceptions;
    }

    public override void OnDefault()
    {
      UID08021AE _UID08021AE = this._UID08021AM.Default(this._UID08021AV.Entity);

      if (_UID08021AE.Exceptions.Count == 0)
      {
        // Commits only on an empty exception list; otherwise nothing is committed here and
        // Process's finally closes the context.
        this.Trans.Commit();

        this._UID08021AV.Entity = _UID08021AE;
        this._UID08021AV.ZZVIEW_STATUS_CODE = this._UID08021AV.ZZEventStatus;
        this._UID08021AV.ZZVIEW_STAGEU_CODE = this._UID08021AV.ZZEventStage;
      }

      this._UID08021AV.Exceptions = _UID08021AE.Exceptions;
    }

    public override void OnUpdate()
    {
      // Update receives the view's current entity, which holds whatever OnInit and setValue put
      // into the view.
      UID08021AE _UID08021AE = this._UID08021AM.Update(this._UID08021AV.Entity);

      ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID08021AE.DATA_STATUS_CODE);

      foreach (LogisticException objException in _UID08021AE.Exceptions)
      {
        ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objException.Name + " - " + objException.Logistic + " - " + objException.Refx);
      }

      ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID08021AE.Exceptions.Count);

      if (_UID08021AE.Exceptions.Count == 0)
      {
        this.Trans.Commit();

        this._UID08021AV.Entity = _UID08021AE;
        this._UID08021AV.ZZVIEW_STATUS_CODE = this._UID08021AV.ZZEventStatus;
        this._UID08021AV.ZZVIEW_STAGEU_CODE = this._UID08021AV.ZZEventStage;
      }

      this._UID08021AV.Exceptions = _UID08021AE.Exceptions;
    }

    /// <summary>
    /// OnAddNew
    /// </summary>
    public override void OnAddNew()
    {
      UID08021AE _UID08021AE = this._UID08021AM.AddNew(this._UID08021AV.Entity);

      ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID08021AE.DATA_STATUS_CODE);

      foreach (LogisticException objException in _UID08021AE.Exceptions)
      {
        ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objException.Name + " - " + objException.Logistic + " - " + objException.Refx);
      }

      ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID08021AE.Exceptions.Count);

      if (_UID08021AE.Exceptions.Count == 0)
      {
        this.Trans.Commit();

        this._UID08021AV.Entity = _UID08021AE;
        this._UID08021AV.ZZVIEW_STATUS_CODE = this._UID08021AV.ZZEventStatus;
        this._UID08021AV.ZZVIEW_STAGEU_CODE = this._UID08021AV.ZZEventStage;
      }

      this._UID08021AV.Exceptions = _UID08021AE.Exceptions;
    }

    public override void OnDelete()
    {
      UID08021AE _UID08021AE = this._UID08021AM.Delete(this._UID08021AV.Entity);

      if (_UID08021AE.Exceptions.Count == 0)
      {
        this.Trans.Commit();
        // Reloads after a successful delete. OnRetrieve sets the view's exceptions itself, but the
        // assignment at the end of this method replaces them with Delete's empty list.
        OnRetrieve("NEXT");

        // These status codes are set even when the "NEXT" retrieval did not return a "Verified"
        // entity.
        this._UID08021AV.ZZVIEW_STATUS_CODE = this._UID08021AV.ZZEventStatus;
        this._UID08021AV.ZZVIEW_STAGEU_CODE = this._UID08021AV.ZZEventStage;
      }

      this._UID08021AV.Exceptions = _UID08021AE.Exceptions;
    }

    public override void OnUserDef(string cAction_Code, string cDefined_Code)
    {
      this._XEventArgs.UDEF_CODE = cDefined_Code;
      this._XEventArgs.Events = cAction_Code;
      // Passes the view's current status code to the model along with the action and user code, so
      // UserDefine can tell what state the record is in.
      this._XEventArgs.STATUS_CODE = this._UID08021AV.ZZVIEW_STATUS_CODE;     
      this._XEventArgs.Sender ="UID08021A";
      
      UID08021AE _UID08021AE = this._UID08021AM.UserDefine(this._XEventArgs, this._UID08021AV.Entity);

      if (_UID08021AE.Exceptions.Count == 0)
      {
        this.Trans.Commit();

        this._UID08021AV.Entity = _UID08021AE;
        this._UID08021AV.ZZVIEW_STATUS_CODE = this._UID08021AV.ZZEventStatus;
        this._UID08021AV.ZZVIEW_STAGEU_CODE = this._UID08021AV.ZZEventStage;
	
        ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
      }

      this._UID08021AV.Exceptions = _UID08021AE.Exceptions;
    }

    /// <summary>
    /// Process
    /// </summary>
    public override void Process()
    {
      try
      {
        // A new context is opened for each Process call. It is made writable so the handlers can
        // commit through it.
        this.Trans = new StreamContext(this.DbName);
        this.Trans.Writeable = true;

        // The model gets the same context, so its database work falls under the handlers' Commit
        // or the rollbacks below.
        this._UID08021AM.Trans = this.Trans;
        this._UID08021AM.ZZLiveBlock = this._UID08021AV.ZZLiveBlock;

        // Initialize is called before base.Process so the model has its context and ZZLiveBlock
        // before any handler runs.
        this._UID08021AM.Initialize();

        base.Process();

        ZZTrace.Debug(ZFILE_NAME, "Process");
      }
      catch (LogisticException Ex)
      {
        // A LogisticException goes into the view's list as-is, while other exceptions are wrapped
        // below with sender "UID08021A" and kind "Error".
        this._UID08021AV.Exceptions.Add(Ex);

        ZZTrace.Error(ZFILE_NAME, Ex);

        try
        {
          // A failed rollback is only logged, so the original exception stays the one shown to the
          // user.
          this.Trans.RollBack();
        }
        catch (Exception RbEx)
        {
          ZZTrace.Error(ZFILE_NAME, RbEx);
        }
      }
      catch (Exception Ex)
      {
        this._UID08021AV.Exceptions.Add(new LogisticException("UID08021A", "Error", Ex.Message));

        ZZTrace.Error(ZFILE_NAME, Ex);

        try
        {
          this.Trans.RollBack();
        }
        catch (Exception)
        {
        }
      }
      finally
      {
        // Close runs after a commit, a rollback or neither, ending the context opened for this
        // call.
        this.Trans.Close();
        ZZTrace.Debug(ZFILE_NAME, "Finally");
      }
    }

    /// <summary>
    /// OnInit
    /// </summary>
    /// <param name="objHttpContext">objHttpContext</param>
    public override void OnInit(HttpContext objHttpContext)
    {
      // The view must initialise first, because DbName, ZZEventArgs, the status code and the logon
      // id are all read from it.
      this._UID08021AV.OnInit(objHttpContext);

      this.DbName = this._UID08021AV.DbName;
      this.ZZEventArgs = this._UID08021AV.ZZEventArgs;
      this.ZZVIEW_STATUS_CODE = this._UID08021AV.ZZVIEW_STATUS_CODE;

      this._UID08021AM.ZZLOGON_ID = this._UID08021AV.ZZLOGON_ID;

      // Called after the values are copied out of the view.
      this._UID08021AV.setValue();
    }

    /// <summary>
    /// Render
    /// </summary>
    /// <param name="objTextWriter">objTextWriter</param>
    public override void Render(System.Web.UI.HtmlTextWriter objTextWriter)
    {
      // Runs getValue before drawing, the counterpart of the setValue call in OnInit.
      this._UID08021AV.getValue();
      this._UID08021AV.Render(objTextWriter);
    }
  }
}
