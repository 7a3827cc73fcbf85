/*
 * Declares ButtonActionList as an ActionList of ButtonAction, adding nothing of its own.
 */
namespace _tortaNor
{
	public class ButtonActionList : ActionList<ButtonAction>
	{
		public ButtonActionList() : base() { }
	}
}
