using UnityEngine;
using UnityEngine.Events;

public class SingletonClass : MonoBehaviour
{
    public UnityEvent m_Event = new UnityEvent();

    // Only the latest action is kept; the subclass invokes m_Event once its data is ready.
    public virtual void LoadData(UnityAction _Action)
    {
        m_Event.RemoveAllListeners();
        m_Event.AddListener(_Action);
    }
}
