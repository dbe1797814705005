/*
 * Sets up and runs a single-mode trial. Setup creates the game camera, background camera and
 * effects singletons, configures the bike, resets the seed and builds the world, then starts a
 * coroutine that waits a frame and a physics step before pointing the camera at the bike, and then
 * waits until the bike crashes. While R is held, the loading manager is asked to reload on every
 * frame.
 */
using System.Collections;
using UnityEngine;

public class BikeTrialManager : AutoSingleton<BikeTrialManager>
{
    public BikeController BikeController { get; private set; }

    private float _startTime;

    public void Setup(Bike bike)
    {
        PrefabSingleton<CameraGame>.Instance.Create();
        PrefabSingleton<CameraBackground>.Instance.Create();
        PrefabSingleton<GameSpecialFXManager>.Instance.Create();
        
        BikeController = SpawnBike(bike);

        SeedUtil.ResetSeed();

        AutoSingleton<WorldManager>.Instance.Create(GameMode.single, true, true, true);      
        
        StartCoroutine(PlayGameCR());
    }

    private BikeController SpawnBike(Bike bike)
    {
        // A BikeController already in the scene is used in place of the one inside the passed
        // bike's game instance, and either one is set up with the passed bike.
        var bikeController = FindObjectOfType(typeof (BikeController)) as BikeController;

        if (bikeController != null)
        {
            Debug.Log("Using bike already in the scene with provided bike settings");
        }
        else
        {
            bikeController = bike.GameInstance.GetComponentInChildren<BikeController>();
        }

        // The root is moved, so the whole bike hierarchy starts at the origin with no rotation.
        bikeController.transform.root.position = Vector3.zero;
        bikeController.transform.root.rotation = Quaternion.identity;
        bikeController.Setup(bike);
                 
        return bikeController;
    }

    IEnumerator PlayGameCR()
    {
        yield return null;
        yield return new WaitForFixedUpdate();
        PrefabSingleton<CameraGame>.Instance.SetTarget(BikeController.transform);
        yield return new WaitForSeconds(0.5f);  
           
        while (!BikeController.IsCrashed())
        {
            yield return null;
        }
    }

    void Update()
    {
        if(Input.GetKey(KeyCode.R))
        {
            AutoSingleton<LoadingManager>.Instance.Reload();
        }
    }
}
