// Stand-in for MobileMovieTexture (not the plug-in): a movie ends on the frame after Play and then
// raises onFinished; nothing is decoded or shown.
using UnityEngine;

namespace MMT
{
    public class MobileMovieTexture : MonoBehaviour
    {
        public delegate void OnFinished(MobileMovieTexture sender);

        public event OnFinished onFinished;
        public string path;
        private bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }

        void Update()
        {
            if (!playing) return;
            playing = false;
            if (onFinished != null) onFinished(this);
        }
    }
}
