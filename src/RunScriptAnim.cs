/*
 * Declares an animator state behaviour with one private method whose body is empty.
 */
using UnityEngine;

public class RunScriptANim : StateMachineBehaviour
{
    private void OnstateEnter(Animator current, AnimatorStateInfo run, int layerIndex)
    {
    }
}
