/*
 * Carries one list of MapPointModel items; the list reference is stored, not copied.
 */
using rentaLix.Model;

namespace fentaTo.ViewModels
{
    public class ApiaryMapWeakRef
    {
        public ApiaryMapWeakRef(List<MapPointModel> _mapPoint)
        {
            mapPoint = _mapPoint;
        }

        public List<MapPointModel> mapPoint { get; set; }
    }
}
