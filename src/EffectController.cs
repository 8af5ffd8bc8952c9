/*
 * Controls every Animator and ParticleSystem found under this object at Awake so an effect can be
 * stopped, paused, resumed or restarted as a group. Animators are halted and resumed through
 * speed, and particle systems through their own Stop, Pause, Play and Simulate calls.
 */
using UnityEngine;

/// <summary>
/// 特效控制
/// </summary>
public class EffectController : MonoBehaviour
{
    private Animator[] _animators;
    private ParticleSystem[] _particleSystems;

    private void Awake()
    {
        // By default GetComponentsInChildren skips inactive objects, and the arrays are never
        // refreshed. Components that are inactive at Awake or added later are not controlled.
        _animators = GetComponentsInChildren<Animator>();
        _particleSystems = GetComponentsInChildren<ParticleSystem>();
    }

    /// <summary>
    /// 停止
    /// </summary>
    public void StopParticle()
    {
        for (int n = 0; n < _animators.Length; n++)
        {
            _animators[n].speed = 0.0f;
        }
        for (int i = 0; i < _particleSystems.Length; ++i)
        {
            _particleSystems[i].Stop();
        }
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void PauseParticle()
    {
        for (int n = 0; n < _animators.Length; n++)
        {
            _animators[n].speed = 0.0f;
        }

        for (int i = 0; i < _particleSystems.Length; ++i)
        {
            _particleSystems[i].Pause();
        }
    }

    /// <summary>
    /// 播放
    /// </summary>
    public void PlayParticle()
    {
        for (int n = 0; n < _animators.Length; n++)
        {
            _animators[n].speed = 1.0f;
        }

        for (int i = 0; i < _particleSystems.Length; ++i)
        {
            _particleSystems[i].Play();
        }
    }

    /// <summary>
    /// 重新播放
    /// </summary>
    public void ReplayParticle()
    {
        for (int n = 0; n < _animators.Length; n++)
        {
            if (_animators[n].gameObject.activeInHierarchy && _animators[n].gameObject.activeSelf)
            {
                // An empty state name replays the current state on layer 0 from time 0.
                _animators[n].PlayInFixedTime(string.Empty, 0, 0f);
                _animators[n].speed = 1;
            }
        }

        for (int i = 0; i < _particleSystems.Length; ++i)
        {
            // With restart set, Simulate rewinds each system and its children to time zero, so
            // Play starts them fresh.
            _particleSystems[i].Simulate(0, true, true);
            _particleSystems[i].Play();
        }
    }
}
