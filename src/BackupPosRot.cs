/*
 * Pairs a position vector with a rotation, both set through the constructor.
 */
using UnityEngine;

public class BackupPosRot
{
    public Vector3 pos;

    public Quaternion rot;

    public BackupPosRot(Vector3 _pos, Quaternion _rot)
    {
        pos = _pos;
        rot = _rot;
    }
}
