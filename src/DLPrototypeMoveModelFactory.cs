/*
 * Makes move models from registered prototypes, one per move id. Each request clones the prototype
 * through NewInstance and attaches the beat time model given at construction.
 */
using System.Collections.Generic;
using UnityEngine;

public class DLPrototypeMoveModelFactory : DLMoveModelFactory
{
    private DLBeatTimeModel m_beatTimeModel = null;
    private Dictionary<string, DLMoveModel> m_moveModelProtosByMoveId = new Dictionary<string, DLMoveModel>();

    public DLPrototypeMoveModelFactory(DLBeatTimeModel beatTimeModel)
    {
        m_beatTimeModel = beatTimeModel;
    }

    public DLMoveModel NewInstanceOfMove(string moveId)
    {
        DLMoveModel proto = null;
        // An unregistered id yields null rather than an exception, so callers must check the
        // result.
        if (m_moveModelProtosByMoveId.TryGetValue(moveId, out proto))
        {
            return proto.NewInstance().SetBeatTimeModel(m_beatTimeModel);
        }
        else
        {
            return null;
        }
    }

    public void SetPrototype(DLMoveModel proto)
    {
        // Registering a second prototype with the same MoveId replaces the first.
        m_moveModelProtosByMoveId[proto.MoveId] = proto;
    }

}
