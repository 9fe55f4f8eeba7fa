/*
 * Builds a selectable list of project positions and then the bill-of-material rows for the
 * selected ones. Both public methods walk the root component's elements and pick each IPosition's
 * result set by application type. They treat a position as erroneous if it has an error message,
 * an empty solution name or a failed result. GetPosToUse fills m_PosToUse and the BOMHint text.
 * GetBillOfMaterialData reads the check states from m_PosToUse, so it needs GetPosToUse to have
 * run first. errResList is shared and is cleared at the start of each method.
 */
using HDFrame.Data;
using EVNODOR.Contracts;
using System;
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.Windows.Automation;
using System.Xml.Serialization;
using Telerik.Windows.Controls;
using ToggleState = System.Windows.Automation.ToggleState;

namespace EVNODOR.ViewModel
{
  public class BomViewModel : ViewModelBase
  {
    HDFrame.IStructureProject proj;
    private List<IPosition> errResList = new List<IPosition>();
    private string m_sHint = string.Empty;
    List<BomPos> m_PosToUse = new List<BomPos>();
    public BomViewModel() 
    {
      // The data-element service is looked up when the view model is constructed, so it must
      // already be registered at that point.
      proj = EVNODOR.Services.ApplicationServices.getService<IDataElementService>().Root.Project;
    }


    public string BOMTitle
    {
      get { return Resources.GeneralResource.PartlistHeader; }
    }

    public string PosSelection_Label
    {
      get { return Resources.GeneralResource.PosSelection; }
    }

    public string BOMHint
    {
      get { return m_sHint; }
      // The setter raises a change notification so the bound hint text updates after GetPosToUse.
      set{ m_sHint=value; firePropertyChangedEvent("BOMHint"); }
    }

    public string ProjectLabel
    {
      get { return Resources.GeneralResource.Project; }
    }

    public string ExportLabel
    {
      get { return Resources.GeneralResource.Label_Export; }
    }

    public string PrintLabel
    {
      get { return Resources.GeneralResource.Label_Print; }
    }

    public string CancelLabel
    {
      get { return Resources.GeneralResource.Label_Cancel; }
    }

    public string WaitingStr
    {
      get { return Resources.GeneralResource.calculating; }
    }

    public List<BomPos> PostionsToUse
    {
      get{ return m_PosToUse;}
      set{m_PosToUse=value;}
    }

    public bool IsPlusVersionEnabled
    {
      // The service is queried on every read, and the property returns false when no plus service
      // is registered.
      get {IPlusService p = EVNODOR.Services.ApplicationServices.getService<IPlusService>();
        if (p!=null) return p.Enabled;
        else return false;}
    }

    public void GetPosToUse()
    {
      try
      {
        errResList.Clear();
        HDFrame.Data.StructureCollection sc = EVNODOR.Services.ApplicationServices.getService<IDataElementService>().Root.RootComponent.List;
        foreach (HDFrame.Data.StructureElement e in sc)
        {
          if(e is IPosition)
          {
            IPosition p = e as IPosition;
            if (p != null)
            {
              
              System.Collections.Generic.IList<IValidationMessage> l;
              bool isInputValid;
              bool isFailed;
              string sSolution;
              // SCB and its plus variant share the HSCB results, SCC uses the HSCC results, and
              // every other type falls back to the general Results.
              switch(p.ConstructiveSpec.ApplicationTyp)
              {
                case EApplicationTyp.SCB:
                case EApplicationTyp.SCB_PlusVersion:
                  l = p.ResultsHSCB.MessageList;
                  isInputValid = p.ResultsHSCB.IsInputValid;
                  isFailed = p.ResultsHSCB.IsFailed;
                  sSolution = p.ResultsHSCB.SolutionName;
                  break;
                case EApplicationTyp.SCC:
                  l = p.ResultsHSCC.MessageList;
                  isInputValid = p.ResultsHSCC.IsInputValid;
                  isFailed = p.ResultsHSCC.IsFailed;
                  sSolution = p.ResultsHSCC.SolutionName;
                  break;
                default:
                  l = p.Results.MessageList;
                  isInputValid = p.Results.IsInputValid;
                  isFailed = p.Results.IsFailed;
                  sSolution = p.Results.SolutionName;
                  break;
              }

              int iErrorCounter = 0;
              // The loop stops at the first error, so each failing position appears in errResList
              // only once.
              for (int i = 0; i < l.Count; i++)
              {
                if (l[i].Type == EValidationMessageType.Error)
                {
                  iErrorCounter++;
                  errResList.Add(p);
                  break;
                }
              }
              if(iErrorCounter==0)
              {
                // The non-short-circuit | evaluates both sides, but the outcome is the same as ||.
                // For example, a solution name of "" with isFailed false still counts as an error.
                if(sSolution==""|isFailed==true)
                {
                  errResList.Add(p);
                  iErrorCounter++;
                }
              }

              // An error-free position starts checked and calculated. An erroneous one starts
              // unchecked, and it is marked calculated only when the plus version is enabled.
              if (iErrorCounter == 0)
                m_PosToUse.Add(new BomPos(p.Name, true, true,p.Common.Count));
              else
              {
                if(IsPlusVersionEnabled)
                  m_PosToUse.Add(new BomPos(p.Name, false, true,p.Common.Count));
                else
                  m_PosToUse.Add(new BomPos(p.Name, false, false, p.Common.Count)); 
              }
            }
          }
        }

        // Joins the erroneous names into a list such as "Pos1, Pos3" and appends it below the
        // resource hint. The hint is cleared when there are no errors.
        string sErrMsg = string.Empty;
        for (int i = 0; i < errResList.Count; i++)
        {
          if (i != 0) sErrMsg += ", ";
          sErrMsg += "Pos" + errResList[i].Name;
        }
        if (sErrMsg != string.Empty)
          BOMHint = string.Format(Resources.GeneralResource.BOMHint+"\n"+sErrMsg);
        else
          BOMHint = string.Empty;
      }
      catch (Exception ex)
      {
        // Any exception is shown in a message box. m_PosToUse keeps whatever entries were added
        // before the failure.
        MessageBox.Show(ex.Message);
      }
    }

    public List<BomData> GetBillOfMaterialData()
    {
      List<BomData> bomDataList = new List<BomData>();
      try
      {
        this.errResList.Clear();
        HDFrame.Data.StructureCollection sc = EVNODOR.Services.ApplicationServices.getService<IDataElementService>().Root.RootComponent.List;
        foreach (HDFrame.Data.StructureElement e in sc)
        {
          if (e is IPosition)
          {
            IPosition pos = e as IPosition;
            if (pos != null)
            {
              System.Collections.Generic.IList<IValidationMessage> l;
              bool isInputValid;
              bool isFailed;
              string sSolution;
              switch (pos.ConstructiveSpec.ApplicationTyp)
              {
                case EApplicationTyp.SCB:
                case EApplicationTyp.SCB_PlusVersion:
                  l = pos.ResultsHSCB.MessageList;
                  isInputValid = pos.ResultsHSCB.IsInputValid;
                  isFailed = pos.ResultsHSCB.IsFailed;
                  sSolution = pos.ResultsHSCB.SolutionName;
                  break;
                case EApplicationTyp.SCC:
                  l = pos.ResultsHSCC.MessageList;
                  isInputValid = pos.ResultsHSCC.IsInputValid;
                  isFailed = pos.ResultsHSCC.IsFailed;
                  sSolution = pos.ResultsHSCC.SolutionName;
                  break;
                default:
                  l = pos.Results.MessageList;
                  isInputValid = pos.Results.IsInputValid;
                  isFailed = pos.Results.IsFailed;
                  sSolution = pos.Results.SolutionName;
                  break;
              }                    
              int iErrorCounter = 0;
              // This loop does not break, so a position is added once per error message. Only
              // whether iErrorCounter is above zero matters below.
              for (int i = 0; i < l.Count; i++)
              {
                if (l[i].Type == EValidationMessageType.Error)
                {
                  iErrorCounter++;
                  this.errResList.Add(pos);
                }
              }
              if (iErrorCounter == 0)
              {
                if (sSolution == "" | isFailed == true)
                {
                  this.errResList.Add(pos);
                  iErrorCounter++;
                }
              }

              // Rebuilds the display text of BomPos.Name to find the matching entry. For example,
              // position "3" with count 2 gives "Pos 3 (2)". If nothing matches, itemToUse is null
              // and the position contributes no rows.
              BomPos itemToUse = m_PosToUse.Find(bp => bp.Name == "Pos " + pos.Name + " ("+ pos.Common.Count.ToString()+")");
              // Checked error-free positions always contribute rows. Erroneous ones contribute
              // only when they are checked and the plus version is enabled.
              if(iErrorCounter == 0)
              {
                if (itemToUse != null)
                {
                  if (itemToUse.CheckState == ToggleState.On)
                    bomDataList.AddRange(EVNODOR.ViewModel.BomData.GetBillOfMaterialData(pos));
                }
              }
              else
              {
                if (IsPlusVersionEnabled)
                {
                  if (itemToUse != null)
                  {
                    if (itemToUse.CheckState == ToggleState.On)
                      bomDataList.AddRange(EVNODOR.ViewModel.BomData.GetBillOfMaterialData(pos));
                  }
                }
              }
             
            }
          }
        }
      }
      catch (Exception ex)
      {
        // On an exception the message is shown, and the rows gathered so far are still returned.
        MessageBox.Show(ex.Message);
      }
      return bomDataList; 
    }
  }
}
