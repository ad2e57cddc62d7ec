/*
 * Checks that scan errors and their polymorphic Error payloads map between contract types and API
 * models, with each concrete error type landing on its matching type in the other direction. The
 * fact maps several kinds through the ErrorBase and ErrorBaseModel base types.
 */
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Enterprise.Models.Scan.Error;
using AI.Enterprise.Models.Scan.Error.ErrorBaseModels;
using AutoMapper;
using Messages.DataContracts.Errors;
using Messages.DataContracts.Errors.Abstract;
using Messages.DataContracts.ScanError;
using Messages.DataContracts.ScanError.Abstract;
using Xunit;

namespace Security.Tests.Mappings;

public class ScanErrorProfileTests
{
    private readonly IMapper _mapper = AiprojSettingsFileMapper.Create();

    [Fact]
    public void ScanErrorsMapThroughTheirBaseTypesToTheMatchingKind()
    {
        var id = Guid.NewGuid();
        var model = _mapper.Map<ScanErrorModel>(new ScanError
        {
            Id = id, ErrorType = nameof(FileNotFoundError), IsCritical = true, Level = (ErrorLevel)2, Message = "not found",
            Error = new FileNotFoundError("x", "a.cs", 3, 4, 5, 6, "gone"),
        });
        Assert.Equal((id, nameof(FileNotFoundError), true, (ErrorLevel)2, "not found"), (model.Id, model.ErrorType, model.IsCritical, model.Level, model.Message));
        // The wrapper's Error member is mapped by its runtime type, so the model holds a
        // FileNotFoundErrorModel that keeps the begin line and column, 3 and 5, but not the end
        // pair.
        var file = Assert.IsType<FileNotFoundErrorModel>(model.Error);
        Assert.Equal(("x", "a.cs", 3, 5, "gone"), (file.Value, file.File, file.Line, file.Column, file.Message));

        var back = Assert.IsType<FileNotFoundError>(_mapper.Map<ErrorBase>(file));
        // On the way back EndLine and EndColumn come out as 0, since only Line and Column travel
        // through the model.
        Assert.Equal(("a.cs", 3, 0, 5, 0, "gone"), (back.File, back.BeginLine, back.EndLine, back.BeginColumn, back.EndColumn, back.Message));

        var crash = Assert.IsType<CoreCrushedError>(_mapper.Map<ErrorBase>(new CoreCrushedErrorModel { ExitCode = -11, CoreType = "java" }));
        Assert.Equal((-11, "java"), (crash.ExitCode, crash.CoreType));
        var http = Assert.IsType<TargetHttpError>(_mapper.Map<ErrorBase>(new TargetHttpErrorModel { ResponseCode = 502 }));
        Assert.Equal(502, http.ResponseCode);
        var syntax = Assert.IsType<SyntaxError>(_mapper.Map<ErrorBase>(new SyntaxErrorModel { Line = 1, Column = 2, ActualValue = "}", ExpectedValue = ";" }));
        Assert.Equal((1, 2, "}", ";"), (syntax.Line, syntax.Column, syntax.ActualValue, syntax.ExpectedValue));

        Assert.IsType<WrongDependenciesPathModel>(_mapper.Map<ErrorBaseModel>(new WrongDependenciesPath()));
        // WrongDependenciesPath maps to its model, but mapping that model back to ErrorBase throws
        // ArgumentException.
        Assert.Throws<ArgumentException>(() => _mapper.Map<ErrorBase>(new WrongDependenciesPathModel()));
    }
}
