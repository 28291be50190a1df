/*
 * Holds four values with no behaviour of its own: a current and a target flash count, a reference
 * CieXyz state and a flag for capturing a new state. Each property only reads or writes its
 * backing field, with no range checks or side effects, so any limits or call order are up to the
 * callers.
 */
using Oblania.Types;

namespace Oblania.UI
{
    public class CircularFlashModel
    {
        int CircularFlashModel_CurrentFlash;
        int CircularFlashModel_TargetFlash;
        CieXyz CircularFlashModel_ReferenceState;
        bool CircularFlashModel_CaptureNewState;

        public int CurrentFlash
        {
            get { return this.CircularFlashModel_CurrentFlash; }
            set { this.CircularFlashModel_CurrentFlash = value; }
        }
        public int TargetFlash
        {
            get { return this.CircularFlashModel_TargetFlash; }
            set { this.CircularFlashModel_TargetFlash = value; }
        }
        public CieXyz ReferenceState
        {
            get { return this.CircularFlashModel_ReferenceState; }
            set { this.CircularFlashModel_ReferenceState = value; }
        }
        public bool CaptureNewState
        {
            get { return this.CircularFlashModel_CaptureNewState; }
            set { this.CircularFlashModel_CaptureNewState = value; }
        }
    }
}
