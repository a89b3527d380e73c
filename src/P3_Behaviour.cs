using UnityEngine;

/// <summary>
/// The runner of role 3, added by name ("P{roleId}_Behaviour") when the local player is created.
/// Roles differ only in model, voice and the role table's values, so it adds nothing to
/// PlayerBehaviour.
/// </summary>
public class P3_Behaviour : PlayerBehaviour
{
}
