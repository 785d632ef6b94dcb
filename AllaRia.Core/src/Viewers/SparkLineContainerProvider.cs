/*
 * Keeps one shared line-graph container provider, created on first read and replaceable through
 * the setter; Create hands out a new GraphViewer control on every call.
 */
using System;
using AllaRia.Core.Viewers.External;

namespace AllaRia.Core.Viewers
{
	[Serializable]
	public class SparkLineContainerProvider : ILineGraphContainerProvider
	{
		private static ILineGraphContainerProvider _instance;

		public static ILineGraphContainerProvider Instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = new SparkLineContainerProvider();
				}
				return _instance;
			}
			set
			{
				// Assigning null makes the next read create a fresh SparkLineContainerProvider.
				_instance = value;
			}
		}


	    public System.Windows.Forms.Control Create()
		{
			return new GraphViewer();
		}
	}
}
