using System.Windows.Forms;

namespace AllaRia.Core.Controls.Rules {
	#region Main Control

	/// <summary>
	/// Synopsis: A tab control displaying rule options.
	/// </summary>
	public class RuleOptionsTabControl : TabControl {

        #region Main Control

        public RuleOptionsTabControl() {
			// Virtual call from the constructor: overrides run before derived constructors, so
			// their fields are still unset.
			this.OnLoadPages();

			// Pages are styled only after OnLoadPages returns, so pages added by an override also
			// get the visual style back color.
			foreach (TabPage page in this.TabPages) {
				page.UseVisualStyleBackColor = true;
			}
        }

        #endregion


        #region Protected Members

        protected RuleManagerControl RuleManagerControl {
			get { return this._ruleMgrControl; }
			set { this._ruleMgrControl = value; }
		}

		protected TabPage RuleManagerPage {
			get { return this._ruleManagerPage; }
			set { this._ruleManagerPage = value; }
		}

		#endregion


		#region Protected Methods

		/// <summary>
		/// Called to load the pages.
		/// </summary>
        protected virtual void OnLoadPages() {
			// Rule pages must exist before updating, because OnUpdateControls dereferences
			// RuleManagerControl.
			this.OnLoadRulePages();
			this.OnUpdateControls();
		}

		/// <summary>
		/// Called to load only the rule pages.
		/// </summary>
		protected virtual void OnLoadRulePages() {
			// create the rule manager page and control
			this.RuleManagerPage = new TabPage();
			this.RuleManagerPage.Padding = new System.Windows.Forms.Padding(3);
			this.RuleManagerPage.Text = "Rules";
			
			this.RuleManagerControl = new RuleManagerControl();
			this.RuleManagerControl.Dock = DockStyle.Fill;

            this.RuleManagerPage.Controls.Add(this.RuleManagerControl);

            this.TabPages.Add(this.RuleManagerPage);
		}

		/// <summary>
		/// Called to update all the controls.
		/// </summary>
		public virtual void OnUpdateControls() {
			// Throws if OnLoadRulePages was overridden without assigning RuleManagerControl.
			this.RuleManagerControl.UpdateControls();
		}

		#endregion


		#region Private Members

		private RuleManagerControl _ruleMgrControl;
		private TabPage _ruleManagerPage;

		#endregion		
	}

	#endregion [END: Main Control]
}
