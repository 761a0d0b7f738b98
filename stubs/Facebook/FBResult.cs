// Stand-in for the Facebook SDK's result of a call: the response text and the error, if any.
public class FBResult
{
	/// The response's JSON text (on an error, a Graph error object).
	public string Text { get; private set; }
	/// Null on success, otherwise the error message.
	public string Error { get; private set; }

	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}
}
