using System;

/// <summary>
/// Ap did give reward item result.
/// </summary>
public class APDidGiveRewardItemResult : System.EventArgs {
	
	/// <summary>
	/// Fields match the arguments of onDidGiveRewardItemResult. Before they are set, isSuccess is
	/// false, resultCode is zero, and message and completedRewardKey are null.
	/// </summary>
	public APDidGiveRewardItemResult() {
	}

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="APDidGiveRewardItemResult"/> is success.
    /// </summary>
    /// <value><c>true</c> if is success; otherwise, <c>false</c>.</value>
	public bool isSuccess { get; set; }

    /// <summary>
    /// Gets or sets the message.
    /// </summary>
    /// <value>The message.</value>
	public string message { get; set; }

    /// <summary>
    /// Gets or sets the result code.
    /// </summary>
    /// <value>The result code.</value>
	public int resultCode { get; set; }

    /// <summary>
    /// Gets or sets the completed reward key.
    /// </summary>
    /// <value>The completed reward key.</value>
	public string completedRewardKey { get; set; }
}
