// Stands in for the DOTween asset (DG.Tweening): a tween that plays, pauses and completes.
namespace DG.Tweening
{
    public class Tweener
    {
        bool playing, complete;
        public bool IsPlaying() { return playing; }
        public void Play() { playing = !complete; }
        public void Pause() { playing = false; }
        public void Complete() { complete = true; playing = false; }
    }
}
