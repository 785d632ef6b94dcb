/*
 * Pairs a rule's Type with the IExpressionUIEditor used to edit it, alongside the name and
 * description kept by BaseNamedObject.
 */
using System;

namespace AllaRia.Core.Controls.Rules {
	/// <summary>
	/// Synopsis: Describes a new or existing rule type.
	/// </summary>
	public class RuleTypeDefinition : BaseNamedObject {

		#region Public Members

		public Type                     Type;
		public IExpressionUIEditor      Editor;

		#endregion


		#region Constructors

		/// <summary>
		/// Passes null for all four values, so Type and Editor stay null until assigned.
		/// </summary>
		public RuleTypeDefinition() : this(null, null, null, null) {

		}

		public RuleTypeDefinition(Type type, IExpressionUIEditor editor, string name, string description) : base(name, description) {
			Type = type;
			Editor = editor;
		}

		#endregion		
    }
}
