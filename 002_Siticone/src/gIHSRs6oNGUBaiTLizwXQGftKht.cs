/// <summary>
/// The disposal contract of the scroll bar bindings that stand alone (text box, tree view and grid helpers).
/// </summary>
internal interface _____________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________________gIHSRs6oNGUBaiTLizwXQGftKht
{
	void Dispose();
}
