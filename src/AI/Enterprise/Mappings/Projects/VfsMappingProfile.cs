/*
 * Registers AutoMapper maps between the VFS data contracts and their models in both directions.
 * Contract-to-model maps go by convention, while the model-to-contract Vfs map builds the contract
 * through its constructor and converts the model's nodes with the same mapper, which needs the
 * node map below.
 */
using System.Collections.Generic;
using AI.Enterprise.Models.Vfs;
using AutoMapper;

namespace AI.Enterprise.Mappings.Projects;
public class VfsMappingProfile : Profile
{


    public VfsMappingProfile()
    {
        MapVfs();
    }
    private void MapVfs()
    {
        CreateMap<Messages.DataContracts.VFS.Infrastructure.Vfs, VfsModel>();
        // The six node members are ignored so AutoMapper does not set them after construction;
        // only model.Nodes reaches the contract, through the constructor.
        CreateMap<VfsModel, Messages.DataContracts.VFS.Infrastructure.Vfs>()
            .ForMember(x => x.PhysicalNodes, opt => opt.Ignore())
            .ForMember(x => x.RelativeNodes, opt => opt.Ignore())
            .ForMember(x => x.RemovedNodes, opt => opt.Ignore())
            .ForMember(x => x.PhysicalRemovedNodes, opt => opt.Ignore())
            .ForMember(x => x.RelativeRemovedNodes, opt => opt.Ignore())
            .ForMember(x => x.Nodes, opt => opt.Ignore())
            .ConstructUsing((model, ctx) => new Messages.DataContracts.VFS.Infrastructure.Vfs(
                model.Id,
                model.ScanResultId,
                model.RootNodePath,
                ctx.Mapper.Map<IReadOnlyCollection<Messages.DataContracts.VFS.Infrastructure.Node>>(model.Nodes)
            ));
        // ReverseMap adds the model-to-contract node map that the Vfs constructor call uses.
        CreateMap<Messages.DataContracts.VFS.Infrastructure.Node, VfsNodeModel>().ReverseMap();
    }

}
