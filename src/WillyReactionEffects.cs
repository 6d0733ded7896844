using UnityEngine;
[System.Serializable]
public class WillyReactionEffects : MonoBehaviour {
    public Vector3 originPosition;
    public Quaternion originRotation;
    private float shake_decay;
    private float shake_intensity;
    public GameObject BloodSpawnArea;
    public Transform BloodPrefab;

    public virtual void OnEnable()
    {
    }

    public virtual void Update()
    {
        // The static flag is cleared here, so one hit gives exactly one shake and one blood spawn.
        if (StaticVariables.WillyReactionEffects)
        {
            StaticVariables.WillyReactionEffects = false;
            Shake();
            BloodSpawn();
        }
        // Jitters x and y around the position captured at the hit, by at most the current
        // intensity, and puts the object back there when the shake ends. z is left alone.
        if (shake_intensity > 0)
        {
            Vector3 shakePos = transform.position;
            shakePos.x = originPosition.x + Random.insideUnitSphere.x * shake_intensity;
            transform.position = shakePos;
            shakePos = transform.position;
            shakePos.y = originPosition.y + Random.insideUnitSphere.z * shake_intensity;
            transform.position = shakePos;
            // Decay is per frame, not per second. 0.35 minus 0.04 each frame shakes for 9 frames.
            shake_intensity -= shake_decay;
            if (shake_intensity <= 0)
                transform.position = originPosition;
        }
    }

    public virtual void Shake()
    {
        // The origin is captured only when no shake is running, so a hit during a shake still
        // centres on the resting position.
        if (shake_intensity <= 0)
            originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = 0.35f;
        shake_decay = 0.04f;
    }

    public virtual void BloodSpawn()
    {
        Instantiate(BloodPrefab, BloodSpawnArea.transform.position, BloodSpawnArea.transform.rotation);
    }
}
