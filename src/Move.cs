/*
 * Names a no-move value plus the four directions left, right, up and down.
 */
using System;

[System.Serializable]
internal enum Move
{
    none, left, right, up, down
};
