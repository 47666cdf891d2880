// Stand-in for the tweening asset DG.Tweening: the menu imports it and calls none of it.
namespace DG.Tweening
{
}
