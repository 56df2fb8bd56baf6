// Stand-in for the tween library (DG.Tweening): the scripts only name the namespace.
namespace DG.Tweening
{
}
