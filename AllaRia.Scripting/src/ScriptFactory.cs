namespace AllaRia.Scripting
{
	/// <summary>
	/// Creates the scripts the editors and Script.Load use. A host may set Instance to a factory
	/// of its own Script type; until then plain Script objects are made.
	/// </summary>
	public class ScriptFactory : IScriptFactory
	{
		private static IScriptFactory _instance;

		public static IScriptFactory Instance
		{
			get
			{
				if (_instance == null)
					_instance = new ScriptFactory();
				return _instance;
			}
			set { _instance = value; }
		}

		public virtual Script Create()
		{
			return new Script();
		}
	}
}
