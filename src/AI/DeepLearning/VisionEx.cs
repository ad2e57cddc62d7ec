/*
 * Contract for a vision engine; in PyTorchEx, PreAction prepares the data that SegAction and
 * ClsAction read.
 */
using AI.Entitys;

namespace AI.DeepLearning
{
    public interface VisionEx
    {
       void InitModel(string modelpath, bool iscpu);

        string[] GetClsDefects();
        string[] GetSegDefects();
        void PreAction(CellEntity cellEntity);
        void SegAction(CellEntity cellEntity);
        void ClsAction(CellEntity cellEntity);
        void TestVisonAction();
    }
}
