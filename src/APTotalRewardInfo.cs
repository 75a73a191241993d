using System;

/// <summary>
/// Ap total reward info.
/// </summary>
public class APTotalRewardInfo : System.EventArgs {
	
	/// <summary>
	/// Mirrors the arguments of OnEarnableTotalRewardInfo. totalReward stays a string as passed,
	/// not a number; defaults are false, zero and null.
	/// </summary>
	public APTotalRewardInfo() {
	}

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="APTotalRewardInfo"/> query result.
    /// </summary>
    /// <value><c>true</c> if query result; otherwise, <c>false</c>.</value>
	public bool queryResult { get; set; }

    /// <summary>
    /// Gets or sets the total count.
    /// </summary>
    /// <value>The total count.</value>
	public int totalCount { get; set; }

    /// <summary>
    /// Gets or sets the total reward.
    /// </summary>
    /// <value>The total reward.</value>
	public string totalReward { get; set; }
	
}
