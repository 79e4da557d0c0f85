/*
 * A Unity asset that groups the battle's audio clips by use: a start-of-battle sound, movement,
 * ability selection and targeting, camera rotation and zoom, and music. The move-tile sounds and
 * battle tracks are arrays, and the per-ability sounds are AbilityAudio entries.
 */
using UnityEngine;

namespace velnozo
{
    public class Tabletop_audio_data : ScriptableObject
    {
        [Header("General")]
        public AudioClip startBattle;
        
        [Header("Movement")]
        public AudioClip moveConfirm;
        public AudioClip[] moveTile;
        
        [Header("Abilities")]
        public AudioClip targetSelect;
        public AudioClip confirmAbility;
        public AudioClip selectAbility;
        public AbilityAudio[] abilitySounds;
        
        [Header("Camera")] 
        public AudioClip rotateCamera;
        public AudioClip zoomInCamera;
        public AudioClip zoomOutCamera;
        
        [Header("Music")]
        public AudioClip[] battleTracks;
        public AudioClip battleLossTrack;
        public AudioClip battleWinTrack;
    }
}
