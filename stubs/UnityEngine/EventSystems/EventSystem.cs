// Stand-in for UnityEngine.EventSystems.EventSystem: holds the drag threshold the menu sets.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public int pixelDragThreshold { get; set; } = 10;
    }
}
