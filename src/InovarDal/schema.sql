-- Base de dados da escola (SQLite). Os nomes das colunas são os das propriedades que preenchem.

CREATE TABLE BotaoImpressao (Chave TEXT PRIMARY KEY, NomeCertificado TEXT);

CREATE TABLE Professores (Pk_Professor INTEGER PRIMARY KEY, Nome TEXT, NomeReduzido TEXT);

CREATE TABLE Cursos (Pk_Curso INTEGER PRIMARY KEY, Nome TEXT);

-- Aplicacao: 1 ensino básico, 2 profissional; DadosExtra: JSON com as datas dos períodos (ConfigTurmaAvaliacao) e os Semestres
CREATE TABLE Turmas (Pk_Turma INTEGER PRIMARY KEY, Nome TEXT, Ano INTEGER, Aplicacao INTEGER, AnoLetivo INTEGER, Fk_Curso INTEGER,
    Fk_DirectorTurma INTEGER, FinanciadaPOPH INTEGER DEFAULT 0, CEF INTEGER DEFAULT 0, DadosExtra TEXT, MinutosTempo INTEGER DEFAULT 0);

CREATE TABLE Configuracao (Fk_Escola INTEGER PRIMARY KEY, Pais TEXT, NumeroNaPautaProcesso INTEGER, OrdenarPautasAlfabeticamente INTEGER,
    CalculaContagemPelasHoras INTEGER, TemProfissional INTEGER);

CREATE TABLE ConfiguracoesProfissional (Fk_Escola INTEGER PRIMARY KEY, NumeroNaPautaProcesso INTEGER, AnoCurricular123 INTEGER,
    OrdemPautasAlfabetica INTEGER, SumariosObrigatoriosFaltas INTEGER, NumeroMaximoDiasParaFazerSumario INTEGER,
    NumeroMaximoMinutosParaFazerSumario INTEGER, ProfessorPodeApagarSumario INTEGER, ProfessorPodeMudarModuloSumario INTEGER,
    DCPodeMexerSumarios INTEGER, UsarGamaIPs INTEGER, LimitarSumariosAosTemposModulos INTEGER, ConfigurarTipoSumario INTEGER,
    SumariosFCTPorAluno INTEGER, SumariosPAPPorAluno INTEGER, TotalFaltasPorAnoLectivo INTEGER, ProfessorPodeApagarFaltas INTEGER,
    DTPodeMarcarFaltas INTEGER, FaltasRecupParaLimiteFaltas INTEGER, TipoMXPortaria235 INTEGER, OrdemNaturalModulos INTEGER,
    DCMexeHabilitacoes INTEGER, DCMexeAreaAdministrativa INTEGER, SumariosPorHoraInicioFim INTEGER);

-- Identificação da escola
CREATE TABLE Escolas (Pk_Escola INTEGER PRIMARY KEY, NomeEscola TEXT, NomeImpressao TEXT, CodigoEscola TEXT, NomeOrgaoGestao TEXT,
    Morada TEXT, NomeServicosAdm TEXT, LocalidadeImpressao TEXT, Nif TEXT, TipoServicoAdministrativo TEXT, TipoOrgaoGestao TEXT,
    Telefone TEXT, Telemovel TEXT, Fax TEXT, Email TEXT, Fk_ServicosAdm INTEGER, Fk_OrgaoGestao INTEGER, Fk_Dre INTEGER,
    Fk_TipoContratoME INTEGER, Fk_CodigoPostal INTEGER, Fk_Freguesia INTEGER, Fk_Concelho INTEGER, Fk_Distrito INTEGER, Privada INTEGER);

CREATE TABLE CodigosPostais (Pk_CodigoPostal INTEGER PRIMARY KEY, Codigo4Dig TEXT, Codigo3Dig TEXT, Localidade TEXT);
CREATE TABLE Freguesias_Misi (Pk_Freguesia INTEGER PRIMARY KEY, Freguesia TEXT);
CREATE TABLE Concelhos_Misi (Pk_Concelho INTEGER PRIMARY KEY, Concelho TEXT);
CREATE TABLE Distritos_Misi (Pk_Distrito INTEGER PRIMARY KEY, Distrito TEXT);
CREATE TABLE Sae (Pk_Sae INTEGER PRIMARY KEY, Descricao TEXT);
CREATE TABLE OrgaoGestao (Pk_OrgaoGestao INTEGER PRIMARY KEY, Descricao TEXT);

-- Logotipos dos relatórios (posições E, C, D)
CREATE TABLE LogotiposRelatorios (Fk_Escola INTEGER PRIMARY KEY, LogotipoEscolaNaImpressao INTEGER, Logotipo_Escola BLOB,
    LogotipoEscola_Posicao TEXT, LogotipoMinisterioNaImpressao INTEGER, Logotipo_ME BLOB, Logotipo_ME_Posicao TEXT,
    LogotipoFundoSocialEuropeuNaImpressao INTEGER, Logotipo_FundoSocialEuropeu BLOB);

CREATE TABLE Disciplinas (Pk_Disciplina INTEGER PRIMARY KEY, Nome TEXT);
-- TemposPrevistos: os tempos curriculares da disciplina no ano letivo
CREATE TABLE DisciplinasTurma (Pk_DisciplinaTurma INTEGER PRIMARY KEY, Fk_Turma INTEGER, Fk_Disciplina INTEGER, Fk_Professor INTEGER,
    TemposPrevistos INTEGER DEFAULT 0);
CREATE TABLE Salas (Pk_Sala INTEGER PRIMARY KEY, Nome TEXT);

-- Atas de conselho de turma
CREATE TABLE EquipaPedagogicaActas (Pk_EquipaPedagogicaActas INTEGER PRIMARY KEY, NumeroAta TEXT, Data TEXT, Hora TEXT, Fk_Sala INTEGER,
    Fk_Presidente INTEGER, Fk_Secretario INTEGER, Acta TEXT);
CREATE TABLE EquipaPedagogicaActasTurmas (Fk_EquipaPedagogicaActas INTEGER, Fk_Turma INTEGER);
CREATE TABLE OrdemTrabalhos (Fk_EquipaPedagogicaActas INTEGER, Ordem INTEGER, Descricao TEXT);
CREATE TABLE FicheirosAtas (Pk_Ficheiro INTEGER PRIMARY KEY, Fk_EquipaPedagogicaActas INTEGER, Descricao TEXT);
-- Momento de avaliação registado numa ata (TipoAta 1: conselho de turma)
CREATE TABLE AtasMomentos (Aplicacao INTEGER, Fk_Ata INTEGER, TipoAta INTEGER, Designacao TEXT, DesignacaoCurta TEXT);

-- Reuniões com os encarregados de educação
CREATE TABLE ReunioesEE (Pk_Reuniao INTEGER PRIMARY KEY, Aplicacao INTEGER, Fk_Turma INTEGER, Data TEXT, Hora TEXT, Local TEXT,
    OrdemTrabalhos TEXT, Acta TEXT, Anexos TEXT);
CREATE TABLE Alunos (Pk_Aluno INTEGER PRIMARY KEY, Fk_Turma INTEGER, Numero INTEGER, NumeroProcesso INTEGER, Nome TEXT);
CREATE TABLE PresencasReuniaoEE (Fk_Reuniao INTEGER, Fk_Aluno INTEGER, EncarregadoEducacao TEXT);

-- Datas dos períodos do ano letivo (profissional)
CREATE TABLE PeriodosAnoLectivo (AnoLetivo INTEGER, Periodo INTEGER, Inicio TEXT, Fim TEXT);

-- Cronogramas do ensino básico (EB178, EB178b): as aulas dadas (sumários) e os seus tempos
CREATE TABLE Sumarios (Pk_Sumario INTEGER PRIMARY KEY, Fk_DisciplinaTurma INTEGER, Fk_GrupoOpcaoDisciplinar INTEGER, Data TEXT, Tempos INTEGER);

-- Faltas de docentes (EB174) e agenda de atividades das turmas (EB188)
CREATE TABLE FaltasDocentes (Fk_Professor INTEGER, Data TEXT, Fk_Turma INTEGER, Fk_Disciplina INTEGER, Tempos INTEGER, Justificada INTEGER);
CREATE TABLE AtividadesAgenda (Fk_Turma INTEGER, Fk_Disciplina INTEGER, Data TEXT, Descricao TEXT, TempoInicio INTEGER, TempoFim INTEGER,
    HoraInicio TEXT, HoraFim TEXT);

-- Cronogramas do profissional (P105, P105A, P105B): a turma (anos do curso; minutos de um tempo, uma fórmula como 2*45, nula: 50),
-- as ofertas curriculares (disciplinas da turma) e os seus professores, os módulos e as aulas dadas (sumários) por professor e turno
CREATE TABLE TurmasProfissional (Fk_Turma INTEGER PRIMARY KEY, Fk_Escola INTEGER, AnoInicioCurso INTEGER, AnoFimCurso INTEGER, FormulaMinutosTempo TEXT);
CREATE TABLE OfertasCurriculares (Pk_OfertaCurricular INTEGER PRIMARY KEY, Fk_Turma INTEGER, Fk_Disciplina INTEGER);
CREATE TABLE OfertasCurricularesProfessores (Fk_OfertaCurricular INTEGER, FK_Professor INTEGER, Activo INTEGER);
CREATE TABLE Modulos (Pk_Modulo INTEGER PRIMARY KEY, Fk_OfertaCurricular INTEGER, Numero_Ordem INTEGER, Nome_Modulo TEXT,
    Tempos_Curriculares REAL, Data_Conclusao TEXT NOT NULL);
CREATE TABLE SumariosProfissional (Fk_Modulo INTEGER, Fk_Professor INTEGER, Fk_OfertaTurno INTEGER, Data TEXT, Tempos REAL);
