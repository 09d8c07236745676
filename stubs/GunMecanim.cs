// Stand-in for the FPS kit's gun. Whether a shot hits stands for the kit's aim and raycast; the
// player's tap on Shoot gives it.
using UnityEngine;

public class GunMecanim : MonoBehaviour
{
    public void Fire(bool hitBird)
    {
        StaticVariables.Bullets--;
        GameManager.Instance.BulletText.text = "Bullets : " + StaticVariables.Bullets;
        GameManager.Instance.TargetManager(hitBird);
    }
}
