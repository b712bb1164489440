/*
 * Three rejection outcomes: None, or a duplicate binding on the action or on its set.
 */
namespace InControl
{
	public enum BindingSourceRejectionType
	{
		None,
		DuplicateBindingOnAction,
		DuplicateBindingOnActionSet
	}
}
