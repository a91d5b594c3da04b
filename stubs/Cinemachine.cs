// Stand-in for Cinemachine: the camera settings the scripts set.
using UnityEngine;

namespace Cinemachine;

public struct LensSettings { public float Dutch; }

public class CinemachineVirtualCamera : MonoBehaviour
{
    public LensSettings m_Lens;
    public T GetCinemachineComponent<T>() => GetComponent<T>();
}

public class CinemachineBasicMultiChannelPerlin : MonoBehaviour { public float m_AmplitudeGain; }

public class CinemachineTransposer : MonoBehaviour { public float m_ZDamping; }
