/// <summary>
/// Prize pair on a planet card without a master (PFMegaRankItem.rewardMold); it is the area prize
/// panel under another name.
/// </summary>
public class MegaNoMasterRewardMold : MegaAreaPrizePanel
{
}
