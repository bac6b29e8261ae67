/*
 * Contract for interactable objects; each implementer performs its action in PullObj.
 */
namespace DefaultNamespace
{
    public interface IInteractableObj
    {
        void PullObj();
    }
}
