using System;

/// <summary>
/// Ap error result.
/// </summary>
public class APErrorResult : System.EventArgs {
	/// <summary>
	/// Pairs the code and message that load and show failures report.
	/// </summary>
	public APErrorResult(){

	}

    /// <summary>
    /// Gets or sets the error message.
    /// </summary>
    /// <value>The error message.</value>
    public string errorMessage { get; set; }

    public int errorCode { get; set; }
	
}
