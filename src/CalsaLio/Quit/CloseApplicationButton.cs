/*
 * Button view that quits the application via its mediator.
 */
using CalsaLio.Strange;

namespace CalsaLio.Quit
{
	public class CloseApplicationButton : HButton
	{ }
}
