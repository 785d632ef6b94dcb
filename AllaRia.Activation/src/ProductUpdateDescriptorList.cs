/*
 * A serializable list of update descriptors that adds only an empty constructor.
 */
using System.Collections.Generic;

namespace AllaRia.Activation
{
	[System.Serializable()]
	public class ProductUpdateDescriptorList : List<ProductUpdateDescriptor>
	{
		public ProductUpdateDescriptorList() : base()
		{
		}
	}
}
