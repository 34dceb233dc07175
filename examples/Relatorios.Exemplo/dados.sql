-- Dados de exemplo de uma escola (ano letivo 2024/2025)

INSERT INTO BotaoImpressao VALUES ('galnevex.Services.Reports.Reports.EB174', 'Mod. EB174');

INSERT INTO Professores VALUES (1, 'Ana Maria Silva', 'Ana Silva'), (2, 'João Pedro Costa', 'João Costa'),
    (3, 'Maria José Ferreira', 'Maria Ferreira'), (4, 'Rui Manuel Sousa', 'Rui Sousa');

INSERT INTO Cursos VALUES (1, 'Ensino Básico - 3.º Ciclo'), (2, 'Técnico de Gestão e Programação de Sistemas Informáticos');

INSERT INTO Turmas VALUES
    (1, 'A', 7, 1, 2024, 1, 1, 0, 0, '{"Inicio1P":"2024-09-12","Fim1P":"2024-12-17","Inicio2P":"2025-01-06","Fim2P":"2025-04-04","Inicio3P":"2025-04-22","Fim3P":"2025-06-13"}', 45),
    (2, 'B', 7, 1, 2024, 1, 2, 0, 0, '{"Semestres":[{"Designacao":"1.º Semestre","DesignacaoCurta":"1.º S","DataInicio":"2024-09-12","DataFim":"2025-01-31"},{"Designacao":"2.º Semestre","DesignacaoCurta":"2.º S","DataInicio":"2025-02-03","DataFim":"2025-06-13"}]}', 50),
    (3, 'TGPSI', 10, 2, 2024, 2, 4, 1, 0, NULL, 0);

INSERT INTO Configuracao VALUES (1, 'Pt', 0, 0, 0, 1);
INSERT INTO ConfiguracoesProfissional VALUES (1, 1, 1, 1, 0, 3, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);

INSERT INTO Escolas VALUES (1, 'Escola Básica e Secundária de Braga', 'Agrupamento de Escolas de Braga', '340123', 'Carlos Matos',
    'Rua X', 'Helena Rocha', 'Braga', '600012345', NULL, NULL, '253000111', '910000111', '253000112', 'geral@aebraga.pt',
    1, 1, 2, NULL, 1, 1, 1, 1, 0);
INSERT INTO CodigosPostais VALUES (1, '4700', '123', 'Braga');
INSERT INTO Freguesias_Misi VALUES (1, 'São Vicente');
INSERT INTO Concelhos_Misi VALUES (1, 'Braga');
INSERT INTO Distritos_Misi VALUES (1, 'Braga');
INSERT INTO Sae VALUES (1, 'Chefe dos Serviços de Administração Escolar');
INSERT INTO OrgaoGestao VALUES (1, 'Diretor');
INSERT INTO LogotiposRelatorios VALUES (1, 1, X'89504E470D0A1A0A', 'E', 1, X'89504E47', 'C', 1, X'89504E4700');

INSERT INTO Disciplinas VALUES (1, 'Português'), (2, 'Matemática'), (3, 'Inglês'), (4, 'Programação e Sistemas de Informação');
INSERT INTO DisciplinasTurma VALUES (1, 1, 1, 1, 165), (2, 1, 2, 2, 165), (3, 1, 3, 3, 99), (4, 2, 1, 1, 165), (5, 2, 2, 2, 165),
    (6, 3, 4, 4, 0);
INSERT INTO Salas VALUES (1, 'B12');

INSERT INTO EquipaPedagogicaActas VALUES
    (1, '3', '2024-10-05', '14:30', 1, 1, 2, 'O conselho de turma analisou o aproveitamento e o comportamento dos alunos.'),
    (2, '1', '2025-02-10', '15:00', NULL, 2, 1, 'Foi feita a avaliação intercalar do segundo semestre.');
INSERT INTO EquipaPedagogicaActasTurmas VALUES (1, 1), (2, 2);
INSERT INTO OrdemTrabalhos VALUES (1, 1, 'Avaliação intercalar dos alunos'), (1, 2, 'Outros assuntos'), (2, 1, 'Avaliação intercalar');
INSERT INTO FicheirosAtas VALUES (1, 1, 'Grelha de avaliação intercalar');

INSERT INTO ReunioesEE VALUES
    (1, 1, 1, '2025-01-15', '18:30', 'Sala B12', 'Balanço do 1.º período', 'Foi apresentado o aproveitamento da turma no 1.º período.', 'Pauta do 1.º período'),
    (2, 2, 3, '2025-02-12', '18:00', 'Sala C3', 'Formação em contexto de trabalho', 'Foram apresentadas as empresas da formação em contexto de trabalho.', 'Lista de empresas');
INSERT INTO Alunos VALUES (1, 1, 1, 2301, 'Rita Alves'), (2, 1, 2, 2288, 'Bruno Dias'), (3, 1, 3, 2250, 'Carla Gomes'),
    (4, 3, 1, 1901, 'Tiago Moreira'), (5, 3, 2, 1877, 'Ana Pinto');
INSERT INTO PresencasReuniaoEE VALUES (1, 1, 'Paula Alves'), (1, 2, 'Carlos Dias'), (2, 4, 'Jorge Moreira'), (2, 5, 'Sofia Pinto');

INSERT INTO PeriodosAnoLectivo VALUES (2024, 1, '2024-09-12', '2024-12-17'), (2024, 2, '2025-01-06', '2025-04-04'), (2024, 3, '2025-04-22', '2025-06-13');

-- Cronogramas (EB178, EB178b): aulas dadas na turma 7.º A
INSERT INTO Sumarios VALUES (1, 1, NULL, '2024-09-16', 2), (2, 1, NULL, '2024-09-12', 2), (3, 1, NULL, '2024-09-13', 1),
    (4, 2, NULL, '2024-09-12', 2), (5, 2, NULL, '2024-09-17', 2);

-- Faltas de docentes (EB174) e agenda de atividades (EB188)
INSERT INTO FaltasDocentes VALUES (2, '2024-10-15', 1, 2, 1, 0), (1, '2024-10-31', 2, 1, 1, 0), (1, '2024-10-07', 1, 1, 2, 1),
    (4, '2024-11-04', 3, 4, 3, 1);
INSERT INTO AtividadesAgenda VALUES (1, 2, '2024-10-10', 'Teste de Matemática', 3, 4, '10:15', '11:05'),
    (2, 1, '2024-10-22', 'Visita de estudo à Biblioteca Municipal', 1, 4, '08:30', '12:00'),
    (3, 4, '2024-10-17', 'Apresentação de projetos', 2, 3, '09:00', '10:40'),
    (1, 1, '2024-11-05', 'Teste de Português', 1, 2, '08:30', '10:05');

-- Cronogramas do profissional (P105, P105A, P105B): a turma TGPSI, Programação com o professor 4 (o 3 já não está ativo), Inglês com o 3
INSERT INTO TurmasProfissional VALUES (3, 1, 2024, 2027, NULL);
INSERT INTO OfertasCurriculares VALUES (1, 3, 4), (2, 3, 3);
INSERT INTO OfertasCurricularesProfessores VALUES (1, 4, 1), (1, 3, 0), (2, 3, 1);
INSERT INTO Modulos VALUES (1, 1, 1, 'Algoritmia', 30, '2024-12-17'), (2, 1, 2, 'Estruturas de controlo', 24, '2025-03-28'),
    (3, 2, 1, 'Communication', 20, '2025-06-13');
INSERT INTO SumariosProfissional VALUES (1, 4, 1, '2024-09-05', 2), (1, 4, 1, '2024-09-16', 2), (1, 4, 2, '2024-09-17', 2),
    (1, 4, 1, '2024-10-01', 2), (1, 3, 1, '2024-10-08', 2), (2, 4, 1, '2025-01-07', 3),
    (3, 3, 1, '2024-09-20', 20);
