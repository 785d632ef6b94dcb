/*
 * A contract with one method that returns an integer array chosen by implementers.
 */
namespace AllaRia.Activation
{
	public interface IVersionLicenseContext
	{
		int[] GetVersionToTest();
	}
}
