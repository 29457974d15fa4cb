namespace Pop3
{
	public partial class GlobalVariables
	{
		/// <summary>
		/// The path that SetPopulousPath last kept natively; empty before the first set.
		/// </summary>
		private static unsafe melravo.Text.cString ReadPopulousPath()
		{
			return new melravo.Text.cString(Module1.szGamePath);
		}
	}
}
