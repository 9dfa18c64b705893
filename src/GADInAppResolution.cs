/*
 * In-app purchase resolution outcomes: success, failure, invalid product, cancelled, valued 0 to
 * 3.
 */
using UnityEngine;

public enum GADInAppResolution {

    RESOLUTION_SUCCESS,
     RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED

}
