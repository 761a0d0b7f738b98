/*
 * Declares the callback delegate types and the IfNotExist option used in the Facebook namespace.
 */
namespace Facebook {

	public delegate void FacebookDelegate(FBResult result);
	public enum IfNotExist { AddNew, ReturnNull };
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void InitDelegate();

}
