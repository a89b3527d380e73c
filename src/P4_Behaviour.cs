using UnityEngine;

/// <summary>
/// The runner of role 4, added by name ("P{roleId}_Behaviour") when the local player is created.
/// Roles differ only in model, voice and the role table's values, so it adds nothing to
/// PlayerBehaviour.
/// </summary>
public class P4_Behaviour : PlayerBehaviour
{
}
