/*
 * Calls Controller_Sound directly after a fresh Launch and reads the results back from the main
 * camera. Each effect is a child of the camera with its own AudioSource, while music plays on the
 * camera's own AudioSource. PlaySound and PlayBgm return integer ids that the tests compare and
 * pass to StopBgm, and a play that is refused returns -1.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Sound effects on objects of their own that expire, and the one music track on the main camera.
    /// </summary>
    public class SoundTests
    {
        private static Controller_Sound Sound
        {
            get
            {
                return Controller_Base<Controller_Sound>.Instance;
            }
        }

        [Fact]
        public void AnEffectsObjectIsGoneAfterItsDuration()
        {
            Game.Launch();
            // The second argument sets how long the effect's object lives: it is still there after
            // 0.9 seconds and gone after 1.1.
            Sound.PlaySound("Audio/bomb", 1);
            GameObject effect = Camera.main.transform.GetChild(0).gameObject;
            AudioClip clip = effect.GetComponent<AudioSource>().clip;
            Assert.Equal(new[] { "bomb(Clone)" }, Game.Effects());

            ScenePlayer.Step(0.9f);
            // A destroyed Unity object converts to false, and the loaded clip copy is destroyed
            // along with its object.
            Assert.True(effect);
            ScenePlayer.Step(0.2f);
            Assert.False(effect);
            Assert.False(clip);
            Assert.Empty(Game.Effects());
        }

        [Fact]
        public void MusicContinuesOnTheSamePathIsReplacedByAnotherAndStops()
        {
            Game.Launch();
            int fighting = Sound.PlayBgm("Audio/bgm_phase_fighting");
            // Playing the path that is already playing returns the same id.
            Assert.Equal(fighting, Sound.PlayBgm("Audio/bgm_phase_fighting"));
            Assert.Equal("bgm_phase_fighting(Clone)", Game.Music);
            AudioClip fightingClip = Camera.main.GetComponent<AudioSource>().clip;

            int slime = Sound.PlayBgm("Audio/bgm_slime");
            Assert.NotEqual(fighting, slime);
            // Replacing the track destroys the old clip copy.
            Assert.False(fightingClip);
            Assert.Equal("bgm_slime(Clone)", Game.Music);
            // Stopping the id of a track that has been replaced leaves the current music playing.
            Sound.StopBgm(fighting);
            Assert.Equal("bgm_slime(Clone)", Game.Music);
            Sound.StopBgm(slime);
            Assert.Null(Game.Music);

            Sound.PlayBgm("Audio/bgm_bat");
            // Music can also be stopped by the path it was played from.
            Sound.StopBgm("Audio/bgm_bat");
            Assert.Null(Game.Music);
            // Playing an earlier path again gives a new id.
            Assert.NotEqual(slime, Sound.PlayBgm("Audio/bgm_slime"));
        }

        [Fact]
        public void VolumesAndSwitchesReachTheSources()
        {
            Game.Launch();
            AudioSource music = Camera.main.GetComponent<AudioSource>();
            Sound.SetMusicVolume(0.5f);
            Sound.SetSoundVolume(0.25f);
            Sound.PlaySound("Audio/laugh1");
            // The music source takes its volume, and an effect created after the volume is set
            // takes the effect volume.
            Assert.Equal(0.5f, music.volume);
            Assert.Equal(0.25f, Camera.main.transform.GetChild(0).GetComponent<AudioSource>().volume);

            Sound.SetSoundOpen(false);
            // With sounds switched off PlaySound returns -1 and adds no object, so only the laugh1
            // effect remains under the camera.
            Assert.Equal(-1, Sound.PlaySound("Audio/laugh2"));
            Assert.Equal(1, Camera.main.transform.childCount);

            Sound.PlayBgm("Audio/bgm_phase_fighting");
            Sound.SetMusicOpen(false);
            Assert.Null(Game.Music);
            // Switching music back on resumes the same track.
            Sound.SetMusicOpen(true);
            Assert.Equal("bgm_phase_fighting(Clone)", Game.Music);
        }
    }
}
