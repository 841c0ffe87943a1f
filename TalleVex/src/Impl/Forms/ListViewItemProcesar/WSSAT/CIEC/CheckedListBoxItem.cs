/*
 * Wraps an RFC as an item for a checked list box and keeps its own check state. ToString returns
 * the RFC so the box displays it, and Contains searches the RFC for a substring using the
 * comparison the caller passes.
 */
using System.Windows.Forms;

namespace TalleVex.src.Impl.Forms.ListViewItemProcesar.WSSAT.CIEC {
    public class CheckedListBoxItem {
        public string RFC { get; set; }

        // Flag if item is checked or not
        public bool Checked {
            // Indeterminate counts as checked; setting the flag only yields Checked or Unchecked.
            get { return CheckState == CheckState.Checked || CheckState == CheckState.Indeterminate; }
            set {
                if (value) {
                    this.CheckState = CheckState.Checked;
                } else {
                    this.CheckState = CheckState.Unchecked;
                }
            }
        }

        public CheckState CheckState { get; set; } = CheckState.Unchecked;

        // Allow case-insensitive filtering
        public bool Contains(string str, System.StringComparison comparison) => RFC.IndexOf(str, comparison) >= 0;

        public override string ToString() => RFC;
    }
}
