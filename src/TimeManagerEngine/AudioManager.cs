/*
 * Plays sound effects and music for the whole game from clip entities configured on this
 * component. DoAwake merges the sound and music entities into one lookup by id, so it must run
 * before any play call. Each sound borrows an AudioSource from a pool and returns it after the
 * clip's length. Music runs on one looping source under a coroutine that either repeats one track
 * (PlayMusic) or plays random tracks from gameMusicIds (PlayGameMusic), ramping the volume up at
 * the start and down before the end of each pass. Extras tracks use a second source, silence the
 * main music while they play, then bring back the main menu track.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class AudioManager :  wqGlobalSingletonBehaviour<AudioManager>
    {
        [SerializeField]
        private List<AudioClipEntity>           soundAudioClipEntities;
        [SerializeField]
        private List<AudioClipEntity>           musicAudioClipEntities;
        /// <summary>
        /// Extras tracks are looked up in this list with Find, not through cachedAudioClipEntities.
        /// </summary>
        public List<AudioClipEntity>            extrasMusicAudioClipEntities;
        [SerializeField]
        private List<AudioClipId>               gameMusicIds;

        /// <summary>
        /// Idle non-looping sources for sound effects. A source leaves this list while it plays and
        /// is added back after its clip length.
        /// </summary>
        private List<AudioSource>               freeSoundSources            = new List<AudioSource>();
        private AudioSource                     musicSource;
        private AudioSource                     extrasMusicSource;
        /// <summary>
        /// Built in DoAwake from both the sound and the music list. Ids must be unique across the
        /// two, since Dictionary.Add throws on a repeated key.
        /// </summary>
        private Dictionary<AudioClipId, AudioClipEntity> cachedAudioClipEntities;
        /// <summary>
        /// The music entity on musicSource. PlayMusic compares against it to avoid a restart, and
        /// the volume ramps read it every frame.
        /// </summary>
        private AudioClipEntity                 currentPlayingMusicClip;
        private AudioClipEntity                 currentPlayingExtrasMusicClip;

        //Music
        private const int                       MIN_MUSIC_CLIPS_IN_ROW      = 1;
        /// <summary>
        /// Both bounds are 1, so each random round in PlayingGameMusic plays exactly one track.
        /// </summary>
        private const int                       MAX_MUSIC_CLIPS_IN_ROW      = 1;
        private const int                       SILENCE_TIME_SECONDS        = 0;
        private const float                     FADE_TIME_SECONDS           = 1f;
        /// <summary>
        /// True while PlayingGameMusic drives musicSource. It blocks a second game-music loop and
        /// tells PlayingMusic to stop the first.
        /// </summary>
        private bool                            gameMusicPlayingNow         = false;
        private Coroutine                       musicCoroutine;
        private Coroutine                       extrasMusicCoroutine;

        /// <summary>
        /// Runs when the player's music volume changes and rescales the current clip. For example,
        /// clip volume 0.8 at setting 50 gives 0.4. A running ramp overwrites this on its next
        /// frame, but it also recomputes its target from the new setting each frame.
        /// </summary>
        public void UpdateMusic()
        {
            if (currentPlayingMusicClip != null)
            {
                musicSource.volume = ( Player.Instance.MusicVolume / 100f) * currentPlayingMusicClip.Volume;
            }
        }

        public override void DoAwake()
        {
            base.DoAwake();

            Player.I.event_music_volume_changed += UpdateMusic;

            //
            this.gameObject.AddComponent<AudioListener>();
            // Two looping sources, one for regular music and one for extras, so an extras track
            // can start while the regular source is ramped down.
            musicSource                         = CreateNewAudioSource(true);
            extrasMusicSource                   = CreateNewAudioSource(true);

            //Additional cached data
            cachedAudioClipEntities             = new Dictionary<AudioClipId, AudioClipEntity>();

            if (soundAudioClipEntities != null)
                foreach (AudioClipEntity audioClipEntity in soundAudioClipEntities)
                    cachedAudioClipEntities.Add(audioClipEntity.Id, audioClipEntity);

            if (musicAudioClipEntities != null)
                foreach (AudioClipEntity audioClipEntity in musicAudioClipEntities)
                    cachedAudioClipEntities.Add(audioClipEntity.Id, audioClipEntity);
        }

        // Create new audiosource on this game object
        private AudioSource CreateNewAudioSource(bool loopAudio)
        {
            AudioSource newSource               = this.gameObject.AddComponent<AudioSource>();
            newSource.loop                      = loopAudio;

            return newSource;
        }

        /// <summary>
        /// Stops every coroutine on this component, including music loops, delayed sounds and
        /// pending returns of sound sources to the pool. It also clears gameMusicPlayingNow so that
        /// PlayGameMusic can start again.
        /// </summary>
        public void StopAllTasks()
        {
            StopAllCoroutines();
            gameMusicPlayingNow = false;
        }

#region Play/Stop Sounds
        //////////////////////////////////////////////
        // Play/Stop Sounds
        //////////////////////////////////////////////
        public void PlaySound(AudioClipId soundId, float delay = 0f)
        {
            // A nonzero delay reschedules the same call with no delay; the id is checked only when
            // the sound actually plays.
            if (!delay.Equals(0f))
            {
                StartCoroutine(PlaySoundDelayed(soundId, delay));
            }
            else
            {
                // Unknown ids are ignored here without error, unlike in PlayMusic.
                if (!cachedAudioClipEntities.ContainsKey(soundId))
                    return;

                // The pool grows on demand: a new source is created only when every existing one
                // is busy.
                if (freeSoundSources.Count == 0)
                    freeSoundSources.Add(CreateNewAudioSource(false));

                AudioSource cachedAvailableAudioSource  = freeSoundSources[0];
                freeSoundSources.Remove(cachedAvailableAudioSource);

                cachedAvailableAudioSource.clip         = cachedAudioClipEntities[soundId].TargetAudioClip;
                // Clip volume times the player's sound setting as a fraction. For example, 0.5 at
                // setting 80 gives 0.4.
                cachedAvailableAudioSource.volume       = (cachedAudioClipEntities[soundId].Volume * (Player.Instance.SoundVolume / 100f));
                cachedAvailableAudioSource.Play();

                // Hands the source back to the pool after the clip's length in seconds.
                StartCoroutine(MakeSoundAudioSourceFree(cachedAvailableAudioSource, cachedAudioClipEntities[soundId].TargetAudioClip.length));
            }
        }

        private IEnumerator MakeSoundAudioSourceFree(AudioSource source, float delay)
        {
            yield return new WaitForSeconds(delay);

            source.Stop();
            freeSoundSources.Add(source);
        }

        private IEnumerator PlaySoundDelayed(AudioClipId soundId, float delay)
        {
            yield return new WaitForSeconds(delay);

            PlaySound(soundId);
        }
#endregion

#region Play/Stop Music

        //Common functions
        public void PlayMusic(AudioClipId musicId)
        {
            // The indexer throws KeyNotFoundException for an id that is not in the lookup. Asking
            // for the clip that is already current does nothing; any other clip replaces the
            // running music coroutine.
            if (currentPlayingMusicClip != cachedAudioClipEntities[musicId])
            {
                if (musicCoroutine != null)
                    StopCoroutine(musicCoroutine);
                musicCoroutine = StartCoroutine(PlayingMusic(musicId));
            }
        }

        private IEnumerator PlayingMusic(AudioClipId musicId)
        {
            if (gameMusicPlayingNow)
            {
                // Game music is started by name in PlayGameMusic, so it has to be stopped by the
                // same name string.
                StopCoroutine("PlayingGameMusic");
                gameMusicPlayingNow = false;
            }

            // If a track was playing, ramps it down to silence before switching.
            if (currentPlayingMusicClip != null)
            {
                yield return StartCoroutine(MusicFadeIn());
            }

            // Repeats the track for ever. Each pass restarts it at volume 0, ramps up over
            // FADE_TIME_SECONDS, waits until 2 seconds before the clip ends, then ramps down. For
            // a 60 s clip that is 1 s up, a 58 s wait and 1 s down, about 60 s per pass.
            while (true)
            {
                if (cachedAudioClipEntities.ContainsKey(musicId))
                {
                    currentPlayingMusicClip = cachedAudioClipEntities[musicId];
                    musicSource.clip = currentPlayingMusicClip.TargetAudioClip;
                    musicSource.volume = 0;
                    musicSource.Play();
                }

                yield return StartCoroutine(MusicFadeOut());
                yield return new WaitForSeconds(currentPlayingMusicClip.TargetAudioClip.length - 2f);
                yield return StartCoroutine(MusicFadeIn());
            }
        }
        
        
        public void PlayGameMusic()
        {
            // Started by name so that PlayingMusic can stop it with
            // StopCoroutine("PlayingGameMusic").
            StartCoroutine("PlayingGameMusic");
        }

        private IEnumerator PlayingGameMusic()
        {
            // A second call while game music is running exits at once, leaving the first loop in
            // charge.
            if(gameMusicPlayingNow)
                yield break;

            // Takes over from a PlayMusic loop: stops it, ramps its track down, then drops its
            // handle.
            if (musicCoroutine != null)
            {
                StopCoroutine(musicCoroutine);

                yield return StartCoroutine(MusicFadeIn());
                musicCoroutine = null;
            }
            
            gameMusicPlayingNow = true;

            //Random pick
            while (true)
            {
                // A fresh copy each round, so removing entries never changes gameMusicIds.
                List<AudioClipId> goingPlayMusicClips = new List<AudioClipId>();

                if (gameMusicIds == null)
                    yield break;

                foreach (AudioClipId musicClipId in gameMusicIds)
                {
                    goingPlayMusicClips.Add(musicClipId);
                }

                //Cut not random
                int targetClipsCount = Random.Range(MIN_MUSIC_CLIPS_IN_ROW, MAX_MUSIC_CLIPS_IN_ROW + 1);
                // Random.Range with int bounds excludes the upper one, so targetClipsCount falls
                // in 1..1 here, and random entries are removed until that many remain. With three
                // ids, two random removals leave one track to play.
                while (goingPlayMusicClips.Count > targetClipsCount)
                {
                    goingPlayMusicClips.RemoveAt(Random.Range(0, goingPlayMusicClips.Count));
                }

                //Playing stuff
                foreach (AudioClipId musicClipId in goingPlayMusicClips)
                {
                    currentPlayingMusicClip = cachedAudioClipEntities[musicClipId];
                    musicSource.clip = currentPlayingMusicClip.TargetAudioClip;
                    musicSource.volume = 0;
                    musicSource.Play();
                    yield return StartCoroutine(MusicFadeOut());
                    // Same timing as PlayingMusic: the ramp down starts 2 seconds before the clip
                    // ends.
                    yield return new WaitForSeconds(currentPlayingMusicClip.TargetAudioClip.length - 2f);
                    //Fade In Transaction
                    yield return StartCoroutine(MusicFadeIn());
                }

                //Final interval
                yield return new WaitForSeconds(SILENCE_TIME_SECONDS);
            }
        }

        // Smooth transactions
        private IEnumerator MusicFadeIn()
        {
            // Ramps musicSource from its target volume down to 0 over FADE_TIME_SECONDS.
            // MoveTowards from the target, by a delta that grows with elapsed time, gives target ×
            // (1 − t/FADE_TIME_SECONDS); a target of 0.6 at t = 0.5 s gives 0.3. The target is
            // recomputed each frame, so a volume change during the ramp takes effect.
            float elapsedTime = 0;

            while (elapsedTime <= FADE_TIME_SECONDS)
            {
                float cachedVolume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100f);
                float delta = (elapsedTime / FADE_TIME_SECONDS) * cachedVolume;
                musicSource.volume = Mathf.MoveTowards(cachedVolume, 0, delta);

                elapsedTime += Time.deltaTime;

                yield return null;
            }

            // Frame steps can end the loop just short of zero, so the final value is set exactly.
            musicSource.volume = 0;
        }

        private IEnumerator MusicFadeOut()
        {
            // Ramps musicSource from its current volume up to the target over FADE_TIME_SECONDS.
            // Moving from the start by t/FADE_TIME_SECONDS of the gap gives a straight line: from
            // 0 to 0.6, the volume is 0.15 at 0.25 s.
            float elapsedTime = 0;

            float cachedVolume = musicSource.volume;

            while (elapsedTime <= FADE_TIME_SECONDS)
            {
                float targetVolume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100f);
                float delta = (elapsedTime / FADE_TIME_SECONDS) * Mathf.Abs(cachedVolume - targetVolume);
                musicSource.volume = Mathf.MoveTowards(cachedVolume, targetVolume, delta);

                elapsedTime += Time.deltaTime;

                yield return null;
            }

            // Sets the exact target after the last frame step.
            musicSource.volume                  = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100f);
        }
#endregion

#region Play/Stop Extras Music
        //Extras Music
        private bool isPlaingExtrasMusic;
        /// <summary>
        /// Handle of the running PlayExtrasMusic. Non-null means an extras track is active and
        /// StopPlayExtrasMusic has work to do.
        /// </summary>
        private Coroutine _extrasCoroutine;
        /// <summary>
        /// Fired once for each extras track when it ends, is stopped or is replaced, then cleared,
        /// so a listener has to subscribe again for the next track.
        /// </summary>
        public event System.Action OnExtrasMusicStopPlaying;

        /// <summary>
        /// Replacing a running extras coroutine skips its end handling; PlayExtrasMusic reports the
        /// switch through OnExtrasMusicStopPlaying instead.
        /// </summary>
        public void StartPlayExtrasMusic(AudioClipId clipId)
        {
            if (_extrasCoroutine != null)
                StopCoroutine(_extrasCoroutine);
            _extrasCoroutine = StartCoroutine(PlayExtrasMusic(clipId));
        }

        public void StopPlayExtrasMusic()
        {
            // Does nothing when no extras track is running. Otherwise it stops the track at once
            // without a ramp, notifies listeners once and returns to main menu music.
            if (_extrasCoroutine != null)
            {
                extrasMusicSource.Stop();
                isPlaingExtrasMusic = false;
                StopCoroutine(_extrasCoroutine);
                _extrasCoroutine = null;

                if (OnExtrasMusicStopPlaying != null)
                {
                    OnExtrasMusicStopPlaying();
                    OnExtrasMusicStopPlaying = null;
                }

                PlayMusic(AudioClipId.music_main_menu);
            }
        }

        private IEnumerator PlayExtrasMusic(AudioClipId clipId)
        {
            // Tells listeners that the previous extras track was replaced before the new one
            // starts.
            if (OnExtrasMusicStopPlaying != null)
            {
                OnExtrasMusicStopPlaying();
                OnExtrasMusicStopPlaying = null;
            }

            // Only the first extras track in a row ramps down and stops the main music. Clearing
            // currentPlayingMusicClip lets the later PlayMusic call start main menu music afresh.
            if (!isPlaingExtrasMusic)
            {
                yield return MusicFadeIn();
                StopCoroutine(musicCoroutine);
                musicCoroutine = null;
                currentPlayingMusicClip = null;
            }

            isPlaingExtrasMusic     = true;

            // Looked up by id in the extras list.
            currentPlayingExtrasMusicClip = extrasMusicAudioClipEntities.Find(x => x.Id == clipId);

            extrasMusicSource.clip = currentPlayingExtrasMusicClip.TargetAudioClip;
            extrasMusicSource.volume = 0f;
            extrasMusicSource.Play();
            // Same timing as the main music: ramp up, play until 2 seconds before the end, then
            // ramp down. An extras track plays once rather than in a loop.
            yield return StartCoroutine(ExtrasMusicFadeOut());
            yield return new WaitForSeconds(currentPlayingExtrasMusicClip.TargetAudioClip.length - 2f);
            yield return StartCoroutine(ExtrasMusicFadeIn());

            if (OnExtrasMusicStopPlaying != null)
            {
                OnExtrasMusicStopPlaying();
                OnExtrasMusicStopPlaying = null;
            }

            isPlaingExtrasMusic = false;

            _extrasCoroutine = null;

            // Main menu music resumes after any extras track, whatever was playing before it.
            PlayMusic(AudioClipId.music_main_menu);
        }

        // Smooth transactions
        private IEnumerator ExtrasMusicFadeIn()
        {
            // Mirrors MusicFadeIn on extrasMusicSource: the volume goes from the extras target
            // down to 0.
            float elapsedTime = 0;

            while (elapsedTime <= FADE_TIME_SECONDS)
            {
                float cachedVolume = currentPlayingExtrasMusicClip.Volume * (Player.Instance.MusicVolume / 100f);
                float delta = (elapsedTime / FADE_TIME_SECONDS) * cachedVolume;
                extrasMusicSource.volume = Mathf.MoveTowards(cachedVolume, 0, delta);

                elapsedTime += Time.deltaTime;

                yield return null;
            }

            extrasMusicSource.volume = 0;
        }

        private IEnumerator ExtrasMusicFadeOut()
        {
            // Mirrors MusicFadeOut on extrasMusicSource: from its current volume up to the extras
            // target.
            float elapsedTime = 0;

            float cachedVolume = extrasMusicSource.volume;

            while (elapsedTime <= FADE_TIME_SECONDS)
            {
                float targetVolume = currentPlayingExtrasMusicClip.Volume * (Player.Instance.MusicVolume / 100f);
                float delta = (elapsedTime / FADE_TIME_SECONDS) * Mathf.Abs(cachedVolume - targetVolume);
                extrasMusicSource.volume = Mathf.MoveTowards(cachedVolume, targetVolume, delta);

                elapsedTime += Time.deltaTime;

                yield return null;
            }

            extrasMusicSource.volume = currentPlayingExtrasMusicClip.Volume * (Player.Instance.MusicVolume / 100f);
        }

#endregion

    }
}
