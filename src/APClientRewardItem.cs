using System;

/// <summary>
/// Ap client reward item.
/// </summary>
public class APClientRewardItem : System.EventArgs {
	
	/// <summary>
	/// Properties mirror the arguments of onGetRewardInfo in the same order, with quantity kept as
	/// long to match. Until set, strings stay null, quantity is zero and isSuccess is false, so a
	/// default instance reports failure.
	/// </summary>
	public APClientRewardItem() {
	}

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="APClientRewardItem"/> is success.
    /// </summary>
    /// <value><c>true</c> if is success; otherwise, <c>false</c>.</value>
	public bool isSuccess { get; set; }

    /// <summary>
    /// Gets or sets the message.
    /// </summary>
    /// <value>The message.</value>
	public string message { get; set; }

    /// <summary>
    /// Gets or sets the campaign key.
    /// </summary>
    /// <value>The campaign key.</value>
	public string campaignKey { get; set; }

    /// <summary>
    /// Gets or sets the name of the campaign.
    /// </summary>
    /// <value>The name of the campaign.</value>
	public string campaignName { get; set; }

    /// <summary>
    /// Gets or sets the quantity.
    /// </summary>
    /// <value>The quantity.</value>
	public long quantity { get; set; }

    /// <summary>
    /// Gets or sets the cv.
    /// </summary>
    /// <value>The cv.</value>
	public string cv { get; set; }

    /// <summary>
    /// Gets or sets the reward key.
    /// </summary>
    /// <value>The reward key.</value>
	public string rewardKey { get; set; }
	
}
