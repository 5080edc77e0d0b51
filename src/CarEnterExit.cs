/*
 * Switches between walking and driving with the Return key, and the isInsideCar flag picks which
 * branch a press takes. Entering is allowed only when this object is within 3 units of the car
 * trigger. Entering swaps to the car camera, enables the car controller, disables the third-person
 * controller on this object and hides the player's skinned meshes. Exiting reverses each step and
 * moves the player to exitPoint. Start must run first to cache the controllers and renderers.
 */
using UnityEngine;
using Invector.vCharacterController;
public class CarEnterExit : MonoBehaviour
{
    public GameObject carCamera;
    public GameObject playerCamera;
    public GameObject player;
    public GameObject carEnterTrigger;
    public GameObject exitPoint;

    private bool isInsideCar = false;
    private PrometeoCarController carController;
    private vThirdPersonController playerController;
    SkinnedMeshRenderer[] playerMeshRenderers;

    void Start()
    {
        // The search goes from the trigger up through its parents, so the trigger must sit on or
        // under the car.
        carController = carEnterTrigger.GetComponentInParent<PrometeoCarController>();
        playerController = GetComponent<vThirdPersonController>();

        playerMeshRenderers = player.GetComponentsInChildren<SkinnedMeshRenderer>();
    }

    void Update()
    {
        if (!isInsideCar && Input.GetKeyDown(KeyCode.Return))
        {
            TryEnterCar();
        }
        else if (isInsideCar && Input.GetKeyDown(KeyCode.Return))
        {
            ExitCar();
        }
    }

    void TryEnterCar()
    {
        // Check if player is within the trigger range
        if (Vector3.Distance(transform.position, carEnterTrigger.transform.position) < 3f)
        {
            // The comparison is strict, so at exactly 3 units nothing happens and isInsideCar
            // stays false.
            EnterCar();
        }
    }

    void EnterCar()
    {
        isInsideCar = true;
        carCamera.SetActive(true);
        playerCamera.SetActive(false);

        // Disable player and enable car control
        carController.enabled = true;
        playerController.enabled = false;

        SetPlayerMeshRenderersActive(false);
    }

    void ExitCar()
    {
        isInsideCar = false;
        carCamera.SetActive(false);
        playerCamera.SetActive(true);

        // Enable player and disable car control
        carController.enabled = false;
        playerController.enabled = true;

        // The player is shown and moved to exitPoint in the same call, so it first renders at the
        // exit point.
        SetPlayerMeshRenderersActive(true);
        // Move player to exit point
        player.transform.position = exitPoint.transform.position;
        Debug.Log("ExitCar function called.");
    }

    /// <summary>
    /// Only the renderers cached in Start are toggled; renderers added to the player later keep
    /// their state.
    /// </summary>
    void SetPlayerMeshRenderersActive(bool isActive)
    {
        foreach (SkinnedMeshRenderer renderer in playerMeshRenderers)
        {
            renderer.enabled = isActive;
        }
    }
}
