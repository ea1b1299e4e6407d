/*
 * Plays the special fishes' sound effects by raising events that the game's audio manager handles;
 * no audio source is held here. Each public method names one clip under the Game/Fish/ path, and
 * only the dice clip loops. Stopping the dice sends its bare name without that path to the stop
 * event.
 */
namespace _205
{
    /// <summary>
    /// 特殊鱼的音效，交给游戏的声音管理（AudioGameManager）播放
    /// </summary>
    public class AudioManager
    {
        /// <summary>
        /// One shared instance, created when the class is first used.
        /// </summary>
        public static readonly AudioManager Instance = new AudioManager();

        private const string AudioPath = "Game/Fish/";

        void Play(string audioName, bool isLoop = false)
        {
            // The event carries the full clip path and the loop flag.
            EventManager.Instance.Excute(AUDIOMANAGER.PLAYSOURCE, new EventParams(AudioPath + audioName, isLoop));
        }

        public void PlayEffectFish26()
        {
            Play("Fish26");
        }

        public void PlayEffectFish27()
        {
            Play("Fish27");
        }

        public void PlayEffectFish28()
        {
            Play("Fish28");
        }

        public void PlayEffectFish29_Gold()
        {
            Play("Fish29_Gold");
        }

        public void PlayEffectFish29_ShaiZi()
        {
            Play("Fish29_ShaiZi", true);
        }

        public void StopEffectFish29_ShaiZi()
        {
            EventManager.Instance.Excute(AUDIOMANAGER.STOPSOMESOURCE, new EventParams("Fish29_ShaiZi"));
        }

        public void PlayEffectFish30_Bomb()
        {
            Play("Fish30_Bomb");
        }

        public void PlayEffectFish30_ZTP_Move()
        {
            Play("Fish30_ZTP_Move");
        }
    }
}
