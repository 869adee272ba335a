namespace Brimeto.SCS900.Framework.Application
{
	//==========================================================================
	//
	// Interface IApplication
	//
	// Description:
	// The running application instance. The library only hands it on; the
	// library's caller supplies it.
	//
	//==========================================================================
	public interface IApplication
	{
	}
}
