/*
 * Turns off the elf display cameras whenever this component is disabled, going through the shared
 * ECMChanger. It leaves virtual mode if a virtual object exists, then deactivates the temporary
 * render camera and the extra one.
 */
using UnityEngine;

public class ElfInfoController : MonoBehaviour
{
    public ECMChanger ecmChanger;

    private void OnDisable()
    {
        Debug.Log("엘프인포꺼졌다");
        AllElfCameraOFF();
    }

    private void AllElfCameraOFF()
    {
        if (ecmChanger.virtualGameObject != null)
        {
            ecmChanger.ExitVirtualMode();
        }
        if (ecmChanger.tempRenderCamera!=null)
        {
            ecmChanger.tempRenderCamera.SetActive(false);
            if (ecmChanger.tempExtraRenderCamera!=null)
            {
                // The extra camera object takes the render camera's layer before both are
                // deactivated.
                ecmChanger.tempExtraRenderCamera.layer = ecmChanger.tempRenderCamera.layer;
            }
        }
        if(ecmChanger.tempExtraRenderCamera != null)
        {
            ecmChanger.tempExtraRenderCamera.SetActive(false);
        }
    }
}
