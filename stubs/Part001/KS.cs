// Stand-in: plain declarations of the sound wrapper's native types (mutex, DSP spectrum analyser) that Module1 names by pointer.
namespace KS
{
	internal struct CMutex
	{
	}

	internal struct CAdx2DspSpectra
	{
	}
}
