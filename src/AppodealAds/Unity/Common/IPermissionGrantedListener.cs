/*
 * Callbacks that receive the int result of a storage-write or coarse-location permission request.
 */
namespace AppodealAds.Unity.Common
{
  public interface IPermissionGrantedListener
  {
    void writeExternalStorageResponse(int result);

    void accessCoarseLocationResponse(int result);
  }
}
