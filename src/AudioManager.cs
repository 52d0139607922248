using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
    //a sound for the start of an engine          
    public AudioClip engineStartClip;
    // a sound for the looping of an engine
    public AudioClip engineLoopClip;
    //a sound for the looping of a wave
    public AudioClip waveLoopClip;
    
    //the waveSource that will be the game object in which the wave has the audio source attached
    private AudioSource waveSource;
    
    //particleSource is the AudioSource component belonging to the object it's attached to. (Against Parent, not a child)
    private AudioSource particleSource;
    
        private void Start() {
            
            // Every child is visited, so the last child's AudioSource wins; a last child without
            // one leaves waveSource null.
            foreach (Transform child in transform ) {
                waveSource = child.GetComponent<AudioSource>(); 
            }
            
            particleSource = GetComponent<AudioSource>();
            GetComponent<AudioSource>().loop = true;
            waveSource.loop =true;
            StartCoroutine(playEngineSound()); //goes to play it.
        }
    
        void Update()
        {
            // Runs every frame, so the volumes always follow the current form.
            if (Particle.state == Particle.statesParticle.particle) {
                ToParticleSound();
            }
            else if (Particle.state == Particle.statesParticle.wave ) {
                ToWaveSound();                                              
            }
        }
        
        //Coroutine is a special kind of function that can suspend its execution 
        //(yield) until the given YieldInstruction finishes.
        IEnumerator playEngineSound() 
        {  //Looks if there is an AudioSource component and use it. 
            GetComponent<AudioSource>().clip = engineStartClip;
            GetComponent<AudioSource>().Play(); //plays the sound once
            // Switches to the loop half a second before the start clip ends, so a start clip
            // shorter than 0.5 s gives no real wait.
            yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length-0.5f);
            GetComponent<AudioSource>().clip = engineLoopClip;
            GetComponent<AudioSource>().Play(); //plays the sound continiously and in a loop
            waveSource.clip = waveLoopClip;
            waveSource.Play();
            // The wave loop starts muted with the engine loop, so a form switch only changes
            // volumes and the two loops stay in step.
            waveSource.volume = 0;
        }
    
        void ToWaveSound() {
            waveSource.volume = 1;
            // The engine sound lives on particleSource, so muting it is what silences the particle
            // form.
            particleSource.volume = 0;
        }
        
        void ToParticleSound() {
            waveSource.volume = 0;
            particleSource.volume = 1;
        }
}
