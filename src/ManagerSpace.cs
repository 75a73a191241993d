// Named only by `using ManagerSpace;` (CWeeklySubMissionContent, ContinueUI,
// CollectionTooltipMold, EndingVideoManager); nothing from it is used.
namespace ManagerSpace
{
}
