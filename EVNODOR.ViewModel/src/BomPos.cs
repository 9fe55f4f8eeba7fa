/*
 * Holds one position in the bill-of-material selection list: its name, its count, whether it is
 * included and whether it was calculated. BomViewModel builds these from the project's positions.
 * It later finds each one again by the text that Name returns, so Name's format also serves as a
 * lookup key.
 */
using HDFrame.Data;
using System.Windows;
using Telerik.Windows.Controls;
using ToggleState = System.Windows.Automation.ToggleState;

namespace EVNODOR.ViewModel
{
  public class BomPos : Telerik.Windows.Controls.ViewModelBase
  {
    string _name;
    bool _inclusiv;
    bool _calculated;
    int _count;
    public BomPos(string name, bool inclusiv, bool calculated,int count=1)
    {
      this._name = name;
      this._inclusiv = inclusiv;
      this._calculated = calculated;
      _count = count;
    }

    public string Name
    {
      get {
        if(_name=="rootproject")
          return Resources.GeneralResource.Project;
        else          
          return "Pos " + this._name + " ("+_count.ToString()+")"; 
      }
      set { this._name = value; }
    }

    public bool Calculated
    {
      get { return _calculated; }
      set { this._calculated = value; }
    }

    public System.Windows.Automation.ToggleState CheckState
    {
      get { return this._inclusiv ? ToggleState.On : ToggleState.Off; }
      // Only CheckState raises a change notification. The Name and Calculated setters do not.
      set { if (value == ToggleState.On) this._inclusiv = true; else this._inclusiv = false; OnPropertyChanged("CheckState"); }
    }

    BomPos _bomItem=null;
    public BomPos BomItem
    {
      get { return _bomItem; }
      set { _bomItem = value; }
    }
  }
}
