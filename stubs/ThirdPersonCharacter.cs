// Stand-in for the Standard Assets' ThirdPersonCharacter: without physics or root motion, Move only
// turns the body toward a non-zero move.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public void Move(Vector3 move, bool crouch, bool jump)
        {
            move.y = 0;
            if (move.magnitude > 0)
            {
                transform.rotation = Quaternion.LookRotation(move);
            }
        }
    }
}
