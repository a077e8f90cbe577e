/*
 * Model exposing a list of item models of the given type.
 */
using System.Collections.Generic;

public interface ListModel<ItemModelType> : Model {
    List<ItemModelType> ModelItems { get; }
}
