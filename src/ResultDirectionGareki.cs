/*
 * A result step with only the base fade-in, fixed and fade-out behaviour.
 */
using UnityEngine;

public class ResultDirectionGareki : ResultDirectionBase
{
}
