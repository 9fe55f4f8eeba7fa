/*
 * Tree node for one project: its CheckState setter pushes the project state down to the positions,
 * and DetermineCheckState pulls it back up from them. reentrancyCheck keeps the two from
 * triggering each other while a push is under way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using EVNODOR.Contracts;
using System.Windows.Automation;

namespace EVNODOR.MergedReport
{
    public class ProjectToReport : ViewModelBase
    {
        public ProjectToReport ( )
        { }

        public String ProjectName { get; set; }
        public IEnumerable<ReportPos> PostionsToUse { get; set; }

        private bool _isChecked = true;
        private bool reentrancyCheck = false;

        public ToggleState CheckState
        {
            get
            {
                return _isChecked ? ToggleState.On : ToggleState.Off;
            }

            set
            {
                var originalValue = _isChecked ? ToggleState.On : ToggleState.Off;
                if (originalValue != value)
                {
                    // While UpdateCheckState sets positions, the tree raises Checked and Unchecked
                    // for them; the flag makes DetermineCheckState and any nested set return
                    // without recomputing.
                    if (reentrancyCheck)
                        return;

                    reentrancyCheck = true;

                    _isChecked = value == ToggleState.On;

                    UpdateCheckState();

                    this.OnPropertyChanged("CheckState");

                    reentrancyCheck = false;
                }
            }
        }

        private void UpdateCheckState ( )
        {
            foreach (ReportPos pos in this.PostionsToUse)
            {
                // Positions without valid input are switched off even when the project is turned
                // on.
                if (pos.ValidInput)
                {
                    pos.CheckState = this.CheckState;

                }
                else
                    pos.CheckState = ToggleState.Off;
            }
        }

        public void DetermineCheckState ( )
        {
            if (reentrancyCheck)
                return;
            
            // The project is on when at least one position is on: three positions with one on
            // gives On, and all off gives Off.
            if (this.PostionsToUse.Count(x => x.CheckState == ToggleState.On) == 0)
                _isChecked = false;
            else
                _isChecked = true; 

            this.OnPropertyChanged("CheckState");

        }
    }
}
