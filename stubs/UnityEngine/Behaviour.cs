// Stand-in for the Unity engine (UnityEngine): Behaviour, a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool en = true;

        public bool enabled
        {
            get => en;
            set
            {
                if (en == value)
                {
                    return;
                }
                en = value;
                if (this is MonoBehaviour)
                {
                    SceneGraph.RefreshBehaviour((MonoBehaviour)this);
                }
            }
        }

        public bool isActiveAndEnabled => en && go.activeInHierarchy;
    }
}
