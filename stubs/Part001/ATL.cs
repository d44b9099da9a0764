// Stand-in: plain declarations of the ATL types (COM module, exception, string manager) that Module1 names by pointer.
namespace ATL
{
	internal struct CAtlComModule
	{
	}

	internal struct CAtlException
	{
	}

	internal struct CAtlStringMgr
	{
	}

	internal struct IAtlStringMgr
	{
	}

	internal struct hf
	{
	}

	internal struct hg
	{
	}
}
